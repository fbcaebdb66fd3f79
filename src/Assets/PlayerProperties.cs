/*
 * Holds the player's ammo, armor, grenade count and health. Start and resetPlayerProperties set
 * the same starting values: 30 ammo, 0 armor, 0 grenades and 1000 health. savePlayerProperties
 * writes all four to PlayerPrefs under their field names and then saves. Health drains while the
 * static OrbController.isFire flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProperties : MonoBehaviour
{
	public PlayerRotation SPlayerRotation;
	public GameObject GunMachine ;
	public GameObject RL;
	public GameObject AKGun;
    public int playerAmmos;
    public int playerArmorPower;
    public int playerGernadesHave;
    public float playerHealth;

    public PlayerProperties()
    {
    }

    public virtual void Update()
    {
        // The drain is applied per frame, not per second. At 60 frames per second, 0.05 per frame
        // removes 3 health each second, so full health lasts about 5.5 minutes of continuous fire.
        if (OrbController.isFire)
            playerHealth -= 0.05f;
    }

    public virtual void Start()
    {
        this.playerAmmos = 30;
        this.playerArmorPower = 0;
        this.playerGernadesHave = 0;
        this.playerHealth = 1000;
    }

    //reset ammo, health etc.
    public virtual void resetPlayerProperties()
    {
        this.playerAmmos = 30;
        this.playerArmorPower = 0;
        this.playerGernadesHave = 0;
        this.playerHealth = 1000;
    }

    public virtual void savePlayerProperties()
    {
        print("savePlayerProperties");
        PlayerPrefs.SetInt("playerAmmos", this.playerAmmos);
        PlayerPrefs.SetInt("playerArmorPower", this.playerArmorPower);
        PlayerPrefs.SetInt("playerGernadesHave", this.playerGernadesHave);
        PlayerPrefs.SetFloat("playerHealth", this.playerHealth);
        PlayerPrefs.Save();
    }

    public virtual void Main()
    {
    }

}
