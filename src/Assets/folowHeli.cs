/*
 * Each frame, copies position and rotation from the scene object named "Apache(Clone)", the name
 * Unity gives an instantiated "Apache" prefab. It stays where it is when no such object exists.
 */
using System;
using UnityEngine;

[Serializable]
public class folowHeli : MonoBehaviour
{
    private GameObject targetHeli;

    public folowHeli()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (GameObject.Find("Apache(Clone)"))
        {
            this.targetHeli = GameObject.Find("Apache(Clone)");
            this.transform.position = this.targetHeli.transform.position;
            this.transform.rotation = this.targetHeli.transform.rotation;
        }
    }

    public virtual void Main()
    {
    }

}
