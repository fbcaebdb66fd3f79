/*
 * Spins a helicopter's two rotor objects every frame. While the static
 * HeliInstantiate.isRotateTowardsPlayer flag is set, it flashes the gun muzzle and turns the gun
 * sound child on or off according to the "SoundOn" preference. When that flag is clear, both the
 * muzzle flash and the gun sound are switched off. The gun sound is also switched off while the
 * PlayerRotation pause flag is set.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class HeliMainWingSpin : MonoBehaviour
{
    public GameObject backFan;
    public GameObject topfan;
    public float wingsSpeed;
    public GameObject heliMuzzelFlash;
    private GameObject prefebgunBullet;
    public GameObject gunBullet;
    [NonSerialized]
    public static bool isFire = true;
    [NonSerialized]
    public static bool isWait;
    public GameObject targetPoint;
    public PlayerRotation SPlayerRotation;
    public HeliMainWingSpin()
    {
        this.wingsSpeed = 1000;
    }

    public virtual void Update()
    {
		if(SPlayerRotation.isPause)
			transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
        // Rotation is scaled by Time.deltaTime, so the rotors turn at wingsSpeed degrees per
        // second. With the default of 1000 that is about 16.7 degrees per frame at 60 frames per
        // second.
        backFan.transform.Rotate(this.wingsSpeed * Time.deltaTime, 0.0f, 0.0f);
        topfan.transform.Rotate(0.0f, 0.0f, this.wingsSpeed * Time.deltaTime); 


       
        if (HeliInstantiate.isRotateTowardsPlayer)
        {
            StartCoroutine(blink());
			
			if(PlayerPrefs.GetString("SoundOn") == "False")
				transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
			else
				transform.Find("Gun/HeliGunSound").gameObject.SetActive(true);
        }
        if (!HeliInstantiate.isRotateTowardsPlayer)
		{
			transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
			transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
		}
    }


    /// <summary>
    /// Shows the muzzle flash for one second and then hides it. Update starts a new run of this
    /// each frame while the flag is set, so the flash stays lit while the helicopter keeps firing.
    /// </summary>
    public virtual IEnumerator blink()
    {

        transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);

        yield return new WaitForSeconds(1);

        transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }

}
