/*
 * Moves this object to one of three HeliSpawn points picked at random. The first move happens 15
 * seconds after Start, and then one every 20 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class HeliSpawnMoment : MonoBehaviour
{
    private float randomTime;
    public GameObject[] HeliSpawn;
    public int random;

    public HeliSpawnMoment()
    {
    }

    public virtual void Start()
    {
        this.randomTime = Time.time + 15;
    }

    public virtual void Update()
    {
        if (Time.time > this.randomTime)
        {
            // The integer Range excludes its upper bound, so the index is 0, 1 or 2 and HeliSpawn
            // needs at least three entries.
            this.random = UnityEngine.Random.Range(0, 3);

            this.transform.position = HeliSpawn[this.random].transform.position;
            this.randomTime = Time.time + 20;
        }
    }

    public virtual void Main()
    {
    }

}
