/*
 * Applies the saved volume on Start and provides two button handlers: one resets saved progress
 * and opens the level map, the other opens a store page chosen by platform.
 */
using UnityEngine;

public class SceneEnd : MonoBehaviour {
    // Use this for initialization
    void Start () {
        AudioListener.volume =  PlayerPrefs.GetFloat("V", 1);
    }


    public void ButtonNewGame()
    {
        // These are the values a fresh game needs. Level 1, -1 marks every weapon as not owned,
        // and cWeapon 0 makes LevelPortal skip SetWeapon.
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("pistolet", -1);
        PlayerPrefs.SetInt("avtomat", -1);
        PlayerPrefs.SetInt("shotgun", -1);
        PlayerPrefs.SetInt("cWeapon", 0);
        gameObject.GetComponent<AudioSource>().Play();
        Application.LoadLevel("LevelsScene");
    }

    public void MoreGamesButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Renbetor+Games");
        }
        else
        {
            Application.OpenURL("https://itunes.apple.com/us/artist/elrirex-lanrira/id880552747");
        }
    }
}
