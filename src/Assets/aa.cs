/*
 * Spins two rotor objects. While both HeliInstantiate.isRotateTowardsPlayer and the static isWait
 * are set, it shows the gun muzzle flash and starts Fire whenever the static isFire allows. Fire
 * clears isFire and enables prefebgunBullet, turns it partly toward targetPoint, and pushes it
 * along this object's forward. After two seconds it hides the bullet and moves it 5 units above
 * the muzzle flash. isFire and isWait are shared by every instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class aa : MonoBehaviour
{
    public GameObject backFan;
    public GameObject topfan;
    public float    wingsSpeed;
    public GameObject heliMuzzelFlash;
    public GameObject prefebgunBullet;
    public GameObject gunBullet;
    [NonSerialized]
    public static bool isFire = true;
    [NonSerialized]
    public static bool isWait ;
    public int waitTime;
    public GameObject targetPoint;
    public aa()
    {
        this.wingsSpeed = 1000;
    }

    public virtual void Update ()
    {
        backFan.transform.Rotate (this.wingsSpeed * Time.deltaTime, 0.0f, 0.0f);  
        topfan.transform.Rotate (0.0f, 0.0f, wingsSpeed * Time.deltaTime); 
		
        if (HeliInstantiate.isRotateTowardsPlayer && isWait)
        {
            transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);
			
			// Only the sound child under the muzzle flash is switched off when sound is disabled.
			// This code never switches it back on.
			if(PlayerPrefs.GetString("SoundOn") == "False")
				transform.Find("Gun/muzzleFlash/HeliGunSound").gameObject.SetActive(false);

            
            if (isFire)
                StartCoroutine(Fire());	
		}
        if (!HeliInstantiate.isRotateTowardsPlayer)
            transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
    }


    public virtual IEnumerator Fire()
    {
        isFire = false;
        prefebgunBullet.SetActive(true);

        Quaternion targetRotation = Quaternion.LookRotation(targetPoint.transform.position - prefebgunBullet.transform.position, Vector3.up); //player look at direction
		// Slerp with Time.deltaTime * 2 turns the bullet only a small fraction toward the target
		// once per shot, about 3% at 60 frames per second.
		prefebgunBullet.transform.rotation = Quaternion.Slerp(prefebgunBullet.transform.rotation, targetRotation, Time.deltaTime * 2);

        prefebgunBullet.GetComponent<Rigidbody>().AddForce(this.transform.TransformDirection((Vector3.forward) * 50000f));

        yield return new WaitForSeconds(2);

        prefebgunBullet.SetActive(false);
        prefebgunBullet.transform.position = heliMuzzelFlash.transform.position + new Vector3(0f, 5f, 0f);
    }

    public virtual void Main()
    {
    }

}
