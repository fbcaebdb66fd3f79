/*
 * Takes 7 health from the referenced PlayerProperties each time this object collides with
 * something tagged "Player".
 */
using System;
using UnityEngine;

[Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
    public PlayerProperties playerObject;
    public MIniTanksBulletCollision()
    {
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player") playerObject.playerHealth -= 7;
            
    }

    public virtual void Main()
    {
    }

}
