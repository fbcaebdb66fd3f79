using System;
using UnityEngine;

[Serializable]
public class HeliInstantiate : MonoBehaviour
{
    public GameObject heliPrefab;
    public GameObject player;
    public PlayerRotation SPlayerRotation;
    [NonSerialized]
    public static bool isRotateTowardsPlayer;
    private GameObject heli;

    public HeliInstantiate()
    {
    }

    public virtual void Start()
    {
        this.heli = (GameObject) Instantiate(this.heliPrefab, this.transform.position, this.transform.rotation);
    }

    //keep the heli at the spawn point, turn it to the player, and let it fire once it faces him
    public virtual void Update()
    {
        isRotateTowardsPlayer = false;
        if (this.SPlayerRotation.isPause)
            return;

        this.heli.transform.position = this.transform.position;
        RotatetowardsTarget.rotateTowardPoint(this.player, this.heli);
        isRotateTowardsPlayer = Vector3.Angle(this.heli.transform.forward, this.player.transform.position - this.heli.transform.position) < 3f;
    }

    public virtual void Main()
    {
    }

}
