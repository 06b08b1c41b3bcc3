/*
 * Builds the level map from the saved level and starts levels from it. It turns finished level
 * markers into done markers and shows the path segments up to the current level. It puts a
 * tappable start object on the current level, and taps load that level or the home scene.
 * EasyTouch taps are subscribed in OnEnable and released in OnDestroy, and the saved volume is
 * applied on enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsSceneScript : MonoBehaviour {

    public GameObject GoPrefab;
    public GameObject DonePrefab;
    public GameObject CSPrefab;
    public Texture loadingTexture;

    public List<GameObject> levels;
    public List<GameObject> levelsWay;

    private int currentLevel;
    private bool startFade;

	void OnEnable (){
        EasyTouch.On_SimpleTap += On_SimpleTap;
        AudioListener.volume =  PlayerPrefs.GetFloat("V", 1);
    }

    void Start (){
        currentLevel = PlayerPrefs.GetInt("level");
        // Levels are 1-based: with currentLevel 3, levels[0] and levels[1] become done markers and
        // path segments 0 and 1 appear.
        for (int i = 0; i < (currentLevel-1); i++)
        {
            Instantiate(DonePrefab, levels[i].transform.position, Quaternion.identity);
            Destroy(levels[i]);
        }
        for (int i = 0; i < 10; i++)
        {
            if(i < (currentLevel - 1))
                levelsWay[i].SetActive(true);
        }

        // Above 10 the marker becomes a CSPrefab instance. It is never named StartCurrentLevel, so
        // tapping it starts nothing.
        if (currentLevel <= 10)
        {
            GameObject newGO = Instantiate(GoPrefab, levels[currentLevel-1].transform.position, Quaternion.identity) as GameObject;
            // On_SimpleTap matches this name to start the current level.
            newGO.name = ("StartCurrentLevel");
        }
        else
        {
            Instantiate(CSPrefab, levels[currentLevel - 1].transform.position, Quaternion.identity);
        }

        // The original marker at the current level is removed in both branches, so only the
        // spawned prefab remains there.
        Destroy(levels[currentLevel - 1]);
    }
	
	void On_SimpleTap(Gesture gesture){
	    if(gesture.pickedObject != null && gesture.pickedObject.name == "StartCurrentLevel"){
            GetComponent<AudioSource>().Play();
            startFade = true;
            // Level 1 opens through the Comix_1 scene. Any other level loads a scene named from
            // its number, e.g. 4 loads Level_4.
            if (currentLevel == 1)
            {
                Application.LoadLevel("Comix_1");
            }
            else {
                Application.LoadLevel("Level_" + currentLevel);
            }
        }

        if(gesture.pickedObject != null && gesture.pickedObject.name == "btn_Home"){
            GetComponent<AudioSource>().Play();
            startFade = true;
            Application.LoadLevel("Start Level");
        }
     }
    void OnGUI()
    {
        if (startFade)
        {
            GUI.depth = -7;
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
        }
    }

    void OnDestroy(){
        // The tap event is static, so without this it would keep calling into this destroyed
        // object.
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }
}
