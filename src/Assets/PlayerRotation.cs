/*
 * Holds the pause flag that other components read, and flips it in each frame where Escape goes
 * down.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRotation : MonoBehaviour
{
    public bool isPause;

    public PlayerRotation()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            this.isPause = !this.isPause;
    }

    public virtual void Main()
    {
    }

}
