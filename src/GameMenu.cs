/*
 * Drives the in-game HUD and menus. Pausing, game over and resuming work through Time.timeScale
 * and audio volume. Restart, exit, continue and next level reload scenes, setting timeScale back
 * to 1 where a menu may have frozen it. The Show/Hide pairs toggle HUD objects, with the car and
 * on-foot control lists kept opposite. Camera speed and volume are stored in PlayerPrefs under "C"
 * and "V", written by DoneButton and read by SettingsButton and ResumeGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour 
{
    public GameObject gameOverPanel;
    public GameObject bitaImage;
    public GameObject pistoletImage;
    public GameObject avtomatImage;
    public GameObject shotgunImage;
    public GameObject ammoText;
    public GameObject zoomButton;
    public GameObject reloadButton;
    public GameObject sitInCarButton;
    public GameObject kImage;
    public GameObject keyImage;
    public List<GameObject> carButtons;
    public List<GameObject> playerButtons;
    public GameObject pausePanel;
    public GameObject settingsPanel;
    public GameObject cameraSlider;
    public GameObject volumeSlider;
	
	/// <summary>
	/// Freezes gameplay and silences all audio through the global listener volume; ResumeGame
	/// undoes both.
	/// </summary>
	public void PauseGame()
	{
		AudioListener.volume = 0;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Volume comes back from the "V" preference that DoneButton saves, defaulting to 1 when none
	/// has been stored, so resuming keeps the user's chosen level.
	/// </summary>
	public void ResumeGame()
	{
		Time.timeScale = 1f;
		AudioListener.volume = PlayerPrefs.GetFloat("V", 1f);
	}
	
	/// <summary>
	/// timeScale is reset before reloading because it persists across scene loads, so a paused game
	/// would otherwise restart frozen. A LevelPortal must exist in the scene, since its startFade
	/// is set without a null check.
	/// </summary>
	public void RestartGame()
	{
		Time.timeScale = 1f;
        GameObject.FindObjectOfType<LevelPortal>().startFade = true;
		Application.LoadLevel (Application.loadedLevelName);
	}

    /// <summary>
    /// Mutes each AudioSource individually rather than zeroing the listener volume, then freezes
    /// time.
    /// </summary>
    public void GameOver()
    {
        AudioSource[] sounds = FindObjectsOfType<AudioSource>();
        foreach(AudioSource a in sounds)
            a.mute = true;
        Time.timeScale = 0;
    }

    public void ExitGame()
    {
        GameObject.FindObjectOfType<LevelPortal>().startFade = true;
        Time.timeScale = 1;
        Application.LoadLevel("LevelsScene");
    }

    public void ShowBitaImage()
    {
        bitaImage.SetActive(true);
    }

    public void HideBitaImage()
    {
        bitaImage.SetActive(false);
    }

    public void ShowShotgunImage()
    {
        shotgunImage.SetActive(true);
    }

    public void HideShotgunImage()
    {
        shotgunImage.SetActive(false);
    }

    public void ShowPistoletImage()
    {
        pistoletImage.SetActive(true);
    }

    public void HidePistoletImage()
    {
        pistoletImage.SetActive(false);
    }

    public void ShowAvtomatImage()
    {
        avtomatImage.SetActive(true);
    }

    public void HideAvtomatImage()
    {
        avtomatImage.SetActive(false);
    }

    public void ShowAmmo()
    {
        ammoText.SetActive(true);
    }

    public void HideAmmo()
    {
        ammoText.SetActive(false);
    }

    /// <summary>
    /// Formats as "first / second", e.g. SetAmmo(7, 30) shows "7 / 30".
    /// </summary>
    public void SetAmmo(int a1,int a2)
    {
        ammoText.GetComponent<Text>().text = a1.ToString() + " / " + a2.ToString();
    }

    public void ShowGameOver()
    {
        gameOverPanel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Reloads the current scene by build index, unfreezing time first as RestartGame does.
    /// </summary>
    public void ContinueButton()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Does nothing when the scene has no SitInCar.
    /// </summary>
    public void CarButton()
    {
        if(FindObjectOfType<SitInCar>())
            FindObjectOfType<SitInCar>().CarButton();
    }

    public void ShowSitInCarButton()
    {
        sitInCarButton.SetActive(true);
    }

    public void HideSitInCarButton()
    {
        sitInCarButton.SetActive(false);
    }

    /// <summary>
    /// Showing the car buttons hides every player button, and HideCarGUI reverses both lists.
    /// </summary>
    public void ShowCarGUI()
    {
        foreach(GameObject b in carButtons)
            b.SetActive(true);
        foreach(GameObject b in playerButtons)
            b.SetActive(false);
    }

    public void HideCarGUI()
    {
        foreach (GameObject b in carButtons)
            b.SetActive(false);
        foreach (GameObject b in playerButtons)
            b.SetActive(true);
    }

    public void ShowKImage()
    {
        kImage.SetActive(true);
    }

    public void HideKImage()
    {
        kImage.SetActive(false);
    }

    public void ShowKeyImage()
    {
        StartCoroutine("StartShowKeyImage");
    }

    /// <summary>
    /// Waits 1.5 seconds of scaled time, so while timeScale is 0 the image stays visible until time
    /// resumes.
    /// </summary>
    IEnumerator StartShowKeyImage()
    {
        keyImage.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        keyImage.SetActive(false);
    }

    public void ShowZoomButton()
    {
        zoomButton.SetActive(true);
    }

    public void HideZoomButton()
    {
        zoomButton.SetActive(false);
    }

    public void ShowReloadButton()
    {
        reloadButton.SetActive(true);
    }

    public void HideReloadButton()
    {
        reloadButton.SetActive(false);
    }

    /// <summary>
    /// Loads the stored camera speed (default 15) and volume (default 1) into the sliders before
    /// the user edits them.
    /// </summary>
    public void SettingsButton()
    {
        settingsPanel.SetActive(true);
        cameraSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("C",15);
        volumeSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("V", 1);
    }

    /// <summary>
    /// The camera value reaches the FPSController at once. Volume is only saved here, and
    /// ResumeGame applies it from preferences.
    /// </summary>
    public void DoneButton()
    {
        FindObjectOfType<FPSController>().rotateSpeed = cameraSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("C", cameraSlider.GetComponent<Slider>().value);
        PlayerPrefs.SetFloat("V", volumeSlider.GetComponent<Slider>().value);
        settingsPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    public void BackButton()
    {
        settingsPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Builds the next scene name from the current build index, e.g. index 3 loads "Level_4".
    /// </summary>
    public void NextLevelButton()
    {
        Application.LoadLevel("Level_" + (Application.loadedLevel + 1).ToString());
    }

    /// <summary>
    /// Toggles speed between 5 and 15; any other current speed is set to 5.
    /// </summary>
    public void BoostButton()
    {
        if (FindObjectOfType<FPSController>().moveSpeed == 5f)
            FindObjectOfType<FPSController>().moveSpeed = 15f;
        else
            FindObjectOfType<FPSController>().moveSpeed = 5f;
    }
}
