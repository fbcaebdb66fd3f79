/*
 * Spins the menu helicopter's back rotor about its local X axis and its top rotor about its local
 * Z axis. Both turn at wingsSpeed degrees per second (default 1000), scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliMenuWingSpin : MonoBehaviour
{
    public GameObject backFan;
    public GameObject topfan;
    public float wingsSpeed;
    public HeliMenuWingSpin()
    {
        this.wingsSpeed = 1000;
    }

    public virtual void Update()
    {
        backFan.transform.Rotate(this.wingsSpeed * Time.deltaTime, 0.0f, 0.0f);
        topfan.transform.Rotate(0.0f, 0.0f, this.wingsSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }

}
