using UnityEngine;

//Скрипт подбора оружия игроком --  присоедини к Pick Up с типом оружия
public class WeaponPickup : MonoBehaviour {

    GameObject player;    // Здесь будет храниться игрок

    public int weaponName;    //  Какое  оружие, для какого Pick Up

    bool take;    //Строка что Pick up подобрали, нельзя подбирать много раз

    GameObject weapon; // Здесь будет храниться оружие

	/// <summary>
	/// Counts matches in the owned list; zero means the weapon is new to the player.
	/// </summary>
	int haveWeapon;
	void OnTriggerEnter (Collider other){  // Если с оружием  столкнулся игрок - дай ему оружие
        if (other.gameObject.tag == "Player")
        {
            if (take == false)    // Если Pick up не подобрали
            {
                player = GameObject.FindGameObjectWithTag("Player");// найти игрока
                weapon = player.GetComponent<WeaponChange>().AllWeaponList[weaponName];
				// An owned weapon gets one clip added to its reserve, and the first active
				// controller found reloads.
				foreach ( GameObject w in player.GetComponent<WeaponChange>().weaponList){
				if(w.name ==	weapon.name){

						haveWeapon++;
                if (weaponName < 2)
                {
                    weapon.GetComponent<WeaponController>().bullets += weapon.GetComponent<WeaponController>().bulletsClip;
                    if(FindObjectOfType<WeaponController>())
                        FindObjectOfType<WeaponController>().AmmoReload();
                }
                else
                {
                    weapon.GetComponent<ShotgunController1>().bullets += weapon.GetComponent<ShotgunController1>().bulletsClip;
                    if (FindObjectOfType<ShotgunController1>())
                        FindObjectOfType<ShotgunController1>().AmmoReload();
                }
						
				}
				}	
				// A new weapon joins the owned list with a full clip and an empty reserve before
				// NewWeapon is called.
				if(haveWeapon == 0)
				{
				player.GetComponent<WeaponChange>().weaponList.Add(weapon);
				if (weaponName < 2){
                        weapon.GetComponent<WeaponController>().bullets = 0;
                        weapon.GetComponent<WeaponController>()._bullets = weapon.GetComponent<WeaponController>().bulletsClip;
				}else{
						weapon.GetComponent<ShotgunController1>().bullets = 0;
				  		weapon.GetComponent<ShotgunController1>()._bullets = weapon.GetComponent<ShotgunController1>().bulletsClip;
				}
		        FindObjectOfType<WeaponChange>().NewWeapon();
				 }
                GetComponent<AudioSource>().Play();   // воиспроизведи звук подбора
                take = true;      // Pick up подобрали
                // The delay lets the pickup sound play before the object is removed.
                Destroy(gameObject, 0.7f);   // уничтожь Pick Up  этого оружия
                
            }
        }
    }

}
