/*
 * Adds one clip's worth of reserve ammo to the matching weapon in the player's AllWeaponList when
 * the player enters the trigger. It then plays a sound and destroys the pickup 0.2 seconds later,
 * and the take flag stops a second grant during that delay.
 */
using UnityEngine;

public class AmmoPickup : MonoBehaviour {

	bool		take;
	public int weaponName;
	GameObject weapon;
	GameObject player;
	
	void OnTriggerEnter (Collider other){
		if(other.gameObject.tag == "Player"){
			if(take == false){
				player = GameObject.FindGameObjectWithTag("Player");
				weapon = player.GetComponent<WeaponChange>().AllWeaponList[weaponName];
				// Indices 0 and 1 use WeaponController and 2 uses ShotgunController1.
				if(weaponName < 2){
					weapon.GetComponent<WeaponController>().bullets += weapon.GetComponent<WeaponController>().bulletsClip;
				}else{
					weapon.GetComponent<ShotgunController1>().bullets += weapon.GetComponent<ShotgunController1>().bulletsClip;
				}
				GetComponent<AudioSource>().Play();
				take = true;
				Destroy(gameObject, 0.2f);
			}
		}
	}
}
