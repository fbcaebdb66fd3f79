using System;
using UnityEngine;

[Serializable]
public class OrbController : MonoBehaviour
{
    [NonSerialized]
    public static bool isFire;

    public OrbController()
    {
    }

    //the heli's gun fire is what hits the player
    public virtual void Update()
    {
        isFire = HeliInstantiate.isRotateTowardsPlayer;
    }

    public virtual void Main()
    {
    }

}
