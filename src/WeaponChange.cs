using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only weaponList[currentWeapon] is active. The arrow buttons cycle through the list and wrap at
/// both ends.
/// </summary>
public class WeaponChange : MonoBehaviour {
    
    //creating weapon list(which we will see) and whole weapon list(including not vissiable)
	public List<GameObject> weaponList;
    public List<GameObject> AllWeaponList;

    //current weapon
	public int currentWeapon;
	
    //new weapon on scene
    //call this function when you install new ability in Upgrades menu
    public void NewWeapon()
    {
        // Zoom is reset before switching so the next weapon does not start with the zoomed field
        // of view or offset.
        Camera.main.fieldOfView = 55f;
        FindObjectOfType<WeaponSmouth1>().EnableZoom(false);

        weaponList[currentWeapon].SetActive(false);
        // The newest weapon is taken to be the last entry in weaponList.
        currentWeapon = weaponList.Count - 1;
        weaponList[currentWeapon].SetActive(true);

        FindObjectOfType<WeaponSmouthChange>().WSmouthChange();
    }

    // Update is called once per frame
    void Update()
    {
        //change weapon to right weapon when you press right arrow on the main menu(this is button which need to be change weapon in game too, owerwise it is not realy good!)
        if (ETCInput.GetButtonDown("RightButton") && weaponList.Count > 1)
        {
            Camera.main.fieldOfView = 55f;
            GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(false);
            weaponList[currentWeapon].SetActive(false);
            currentWeapon++;
            // Wraps forward: with 3 weapons, index 2 goes to 0.
            if (currentWeapon > weaponList.Count - 1)
            {
                currentWeapon = 0;
            }
            weaponList[currentWeapon].SetActive(true);

            FindObjectOfType<WeaponSmouthChange>().WSmouthChange();
        }

        //change weapon to left weapon when you press left arrow on the main menu(this is button which need to be change weapon in game too, owerwise it is not realy good!)
        if (ETCInput.GetButtonDown("LeftButton") && weaponList.Count > 1)
        {
            Camera.main.fieldOfView = 55f;
            GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(false);
            weaponList[currentWeapon].SetActive(false);
            currentWeapon--;
            if (currentWeapon < 0)
            {
                currentWeapon = weaponList.Count - 1;
            }
            weaponList[currentWeapon].SetActive(true);

            FindObjectOfType<WeaponSmouthChange>().WSmouthChange();
        }
    }

    //set weapon
    public void SetWeapon(int a)
    {
        // Index a must lie within weaponList. Unlike the button switch, this does not reset zoom
        // or call WSmouthChange.
        foreach (GameObject weapon in weaponList)
        {
            weapon.SetActive(false);
        }
        weaponList[a].SetActive(true);
        currentWeapon = a;
    }
}
