/*
 * Loads a texture from Resources in OnEnable and draws it full screen on every GUI pass. Start
 * loads Start Level right away. The language buttons store lang 1 or 2 and load the same scene
 * after a short sound delay.
 */
using UnityEngine;
using System.Collections;

public class SceneFirstScript : MonoBehaviour {

    Texture loadingTexture;

    void OnEnable() {
        loadingTexture = Resources.Load<Texture>("Loading_UI");
    }

    public void Start () {
        Application.LoadLevel("Start Level");
    }
    void OnGUI()
    {
        GUI.depth = -7;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
    }

    public void EngButton()
    {
        PlayerPrefs.SetInt("lang", 1);
        StartCoroutine("StartLevel");
    }
    public void RuButton()
    {
        PlayerPrefs.SetInt("lang", 2);
        StartCoroutine("StartLevel");
    }
    IEnumerator StartLevel()
    {
        GetComponent<AudioSource>().Play();
        // The 0.2 second wait lets the button sound start before the scene change.
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("Start Level");
    }
}
