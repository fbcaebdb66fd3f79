/*
 * Drives a small tank that turns toward the "PlayerSpawn" object and fires bursts at it while the
 * game is not paused. Update turns the tank and calls BulletFire, which spaces shots by fireRate
 * and sends each bullet along the tank's local Y axis. After fifteen shots, BulletFire stores a
 * pause time in stopMiniTankFireing. isMachineFire is set during a burst and lets Update start the
 * enemy clip when sound is on.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniTankAI : MonoBehaviour
{
    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;

    private float nextFire;
    private float fireRate;
    private float bulletSpeed;
    private int stopMiniTankFireing;
    private int countBullets;
    private bool isMachineFire;
    public PlayerRotation SPlayerRotation;

    public MiniTankAI()
    {
        this.fireRate = 0.2f;
        this.bulletSpeed = 70f;
    }

    public virtual void Update()
    {
        if (!SPlayerRotation.isPause)
        {	
			if(isMachineFire)
				if(GetComponent<AudioSource>().isPlaying == false && PlayerPrefs.GetString("SoundOn") == "True")
				{
					GetComponent<AudioSource>().clip = enemyAudio;
					GetComponent<AudioSource>().Play();
					isMachineFire = true;
				}
			
            
			if(GameObject.Find("PlayerSpawn") == null)
				return;
		
			Vector3 playerPosition = GameObject.Find("PlayerSpawn").transform.position; 
			
			// Slerp with a factor of 2 * deltaTime moves a fraction of the way each frame toward
			// LookRotation of the tank position minus the player position, so the turn eases out.
			// X is then forced to 270 and Z to 0, which leaves only the Y angle free.
			Vector3 tankAngles = Quaternion.Slerp( this.gameObject.transform.rotation, Quaternion.LookRotation(this.gameObject.transform.position - playerPosition) , 2 * Time.deltaTime).eulerAngles;

			tankAngles.x = 270;
			tankAngles.z = 0f;
			
				
			transform.rotation = Quaternion.Euler(tankAngles);

            if (Time.time > stopMiniTankFireing)
                Invoke("BulletFire", 0);
		}
    }

    public virtual void BulletFire()
    {
        if (Time.time > this.nextFire)
        {
			isMachineFire = true;
            Transform bulletInstantiate = (Transform) Instantiate(this.bullet, this.bulletPosition.position, this.bulletPosition.rotation);
            bulletInstantiate.GetComponent<Rigidbody>().velocity = this.transform.TransformDirection(new Vector3(0.0f, this.bulletSpeed, 0.0f));
            Physics.IgnoreCollision(bulletInstantiate.GetComponent<Collider>(), this.GetComponent<Collider>(), true);
            Destroy(bulletInstantiate.gameObject, 0.5f);
            this.nextFire = Time.time + this.fireRate;
            this.countBullets++;

            // The count reaches 15 on the fifteenth shot. The next burst waits for a time
            // truncated to whole seconds: at Time.time 12.8 the value is (int)15.8 = 15, so the
            // pause lasts only 2.2 seconds.
            if (this.countBullets > 14)
            {
                this.countBullets = 0;
                this.stopMiniTankFireing = (int)(3 + Time.time);
				isMachineFire = false;
            }
        }
    }

    public virtual void Main()
    {
    }

}
