using System;
using UnityEngine;

[Serializable]
public class RotatetowardsTarget : MonoBehaviour
{

    private GameObject target;

    public RotatetowardsTarget()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Turns objectToTurn only part of the way each call, so it has to be called every frame to
    /// finish the turn.
    /// </summary>
    public static void rotateTowardPoint(GameObject target, GameObject objectToTurn)
    {
        // Find the vector pointing from our position to the target
        Vector3 _direction = target.transform.position - objectToTurn.transform.position;
        // The step is in radians: 2 radians per second scaled by frame time, and the zero
        // magnitude delta keeps the vector length unchanged.
        float speed = 2 * Time.deltaTime;
        // Rotate the forward vector towards the target direction by one step
        Vector3 newDirection = Vector3.RotateTowards(objectToTurn.transform.forward, _direction, speed, 0.0F);

        // Calculate a rotation a step closer to the target and applies rotation to this object
        objectToTurn.transform.rotation = Quaternion.LookRotation(newDirection);
    }

    public virtual void Main()
    {
    }

}
