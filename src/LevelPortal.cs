/*
 * Moves the player's weapons and ammo between levels through PlayerPrefs. On Start it rebuilds the
 * player's owned weapon list from the saved totals. When the player enters the trigger, it saves
 * the current totals and the next level, then loads the level map, or Comix_2 after the last
 * level. OnEnable must find the player before LoadPlayer runs, and Unity calls OnEnable before
 * Start. startFade switches on the full-screen loading overlay drawn in OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPortal : MonoBehaviour {

    List<GameObject> wList;
    List<GameObject> awList;

    GameObject player;

    /// <summary>
    /// -1 means the weapon is not owned; any other value is the total ammo, loaded clip plus
    /// reserve.
    /// </summary>
    private int shotgun = -1;                                         
    private int pistolet = -1;                                       
    private int avtomat = -1;

    public Texture loadingTexture;

    /// <summary>
    /// Only SavePlayer sets this, so a repeat trigger entry after saving does not save or load
    /// again. The Comix_2 branch never sets it.
    /// </summary>
    bool saveGame;

    [HideInInspector]
    public bool startFade;

    void OnEnable(){
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Start (){
        LoadPlayer();
    }
	
	void OnTriggerEnter (Collider other){
        if(other.tag == "Player"){
            startFade = true;
            if (!saveGame)
            {
                // Application.loadedLevel is the build index, so indices 0 to 9 save and return to
                // the map, and index 10 or higher loads Comix_2 without saving.
                if (Application.loadedLevel+1 < 11)
                {
                    SavePlayer();
                    Application.LoadLevel("LevelsScene");
                }
                else
                {
                    Application.LoadLevel("Comix_2");
                }
            }
        }
    }

    private void LoadPlayer()
    {
        shotgun = PlayerPrefs.GetInt("shotgun", -1);                             
        pistolet = PlayerPrefs.GetInt("pistolet", -1);                              
        avtomat = PlayerPrefs.GetInt("avtomat", -1);

        // These are the WeaponChange lists themselves, so Add changes the player's owned weapons
        // directly, in the order pistol, automatic, shotgun.
        wList= player.GetComponent<WeaponChange>().weaponList;
        awList = player.GetComponent<WeaponChange>().AllWeaponList;

        // The saved total is split into the clip (_bullets) and the reserve (bullets). With
        // bulletsClip 12, a total of 30 gives a clip of 12 and a reserve of 18, and a total of 5
        // gives 5 and 0. A saved 0 still adds the weapon, empty.
        if(pistolet >= 0){
            wList.Add(awList[0]);
            int bulMax = awList[0].GetComponent<WeaponController>().bulletsClip;
            if(pistolet <= bulMax){
                awList[0].GetComponent<WeaponController>()._bullets = pistolet;
                awList[0].GetComponent<WeaponController>().bullets = 0;
            }else{
                awList[0].GetComponent<WeaponController>()._bullets = bulMax;
                awList[0].GetComponent<WeaponController>().bullets = pistolet - bulMax;
            }
        }

        if(avtomat >= 0){
            wList.Add(awList[1]);
            int bulMax = awList[1].GetComponent<WeaponController>().bulletsClip;
            if(avtomat <= bulMax){
                awList[1].GetComponent<WeaponController>()._bullets = avtomat;
                awList[1].GetComponent<WeaponController>().bullets = 0;
            }else{
                awList[1].GetComponent<WeaponController>()._bullets = bulMax;
                awList[1].GetComponent<WeaponController>().bullets = avtomat - bulMax;
            }
        }

        if(shotgun >= 0){
            wList.Add(awList[2]);
            int bulMax = awList[2].GetComponent<ShotgunController1>().bulletsClip;
            if(shotgun <= bulMax){
                awList[2].GetComponent<ShotgunController1>()._bullets = shotgun;
                awList[2].GetComponent<ShotgunController1>().bullets = 0;
            }else{
                awList[2].GetComponent<ShotgunController1>()._bullets = bulMax;
                awList[2].GetComponent<ShotgunController1>().bullets = shotgun - bulMax;
            }
        }
        // A stored cWeapon of 0 skips SetWeapon and leaves WeaponChange's own selection.
        if(PlayerPrefs.GetInt("cWeapon",0) > 0)
        {
            FindObjectOfType<WeaponChange>().SetWeapon(PlayerPrefs.GetInt("cWeapon",0));
        }
    }

    private void SavePlayer()
    {
        // Weapons are matched by GameObject name. Any weapon not found here keeps the value
        // LoadPlayer read, which is -1 if it was never owned.
        wList = player.GetComponent<WeaponChange>().weaponList;
        foreach(GameObject w in wList)
        {
            if (w.name == "Pistolet")
                pistolet = (w.GetComponent<WeaponController>().bullets + w.GetComponent<WeaponController>()._bullets);
            if (w.name == "Kalash")
                avtomat = (w.GetComponent<WeaponController>().bullets + w.GetComponent<WeaponController>()._bullets);
            if (w.name == "Shotgun")
                shotgun = (w.GetComponent<ShotgunController1>().bullets + w.GetComponent<ShotgunController1>()._bullets);
        }
        PlayerPrefs.SetInt("cWeapon", FindObjectOfType<WeaponChange>().currentWeapon);
        // Stores the next build index as the level reached, and LevelsSceneScript reads it as its
        // 1-based currentLevel.
        PlayerPrefs.SetInt("level", Application.loadedLevel + 1);
        PlayerPrefs.SetInt("pistolet", pistolet);
		PlayerPrefs.SetInt("avtomat",avtomat);
		PlayerPrefs.SetInt("shotgun",shotgun);
        saveGame = true;
    }


    void OnGUI()
    {
        if (startFade)
        {
            // A lower GUI.depth draws on top, so the loading texture covers other OnGUI output
            // while the scene loads.
            GUI.depth = -7;
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
        }
    }
}
