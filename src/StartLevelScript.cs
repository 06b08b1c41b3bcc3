/*
 * Main-menu controller. On enable it applies the saved volume and uses the saved level to show
 * either the new-game or the continue object. EasyTouch taps on objects named NewGame, Continue or
 * ExitButton are handled by name. NewGame resets saved progress, and both it and Continue run
 * StartLevelsScene. That coroutine plays a sound, shrinks the tapped button, waits, then sets the
 * flag OnGUI uses to draw the loading texture while LevelsScene loads.
 */
using UnityEngine;
using System.Collections;

public class StartLevelScript : MonoBehaviour
{

	public GameObject newGame;
	public GameObject newContinue;
	public Texture loadingTexture;
	bool startFade;
	GameObject btn;
	bool newG = true;

	void OnEnable ()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
		AudioListener.volume = PlayerPrefs.GetFloat ("V", 1);
		// A missing level key reads as 0, so only a saved level above 1 shows Continue.
		if (PlayerPrefs.GetInt ("level") > 1) {
			newG = false;
		}

		if (newG) {
			newGame.SetActive (true);
			newContinue.SetActive (false);
		} else {
			newGame.SetActive (false);
			newContinue.SetActive (true);
		}
	}


	void On_SimpleTap (Gesture gesture)
	{ 
		if (gesture.pickedObject != null) {
			if (gesture.pickedObject.name == "NewGame") {
				btn = gesture.pickedObject;
				PlayerPrefs.SetInt ("level", 1);
				PlayerPrefs.SetInt ("pistolet", -1);
				PlayerPrefs.SetInt ("avtomat", -1);
				PlayerPrefs.SetInt ("shotgun", -1);
				PlayerPrefs.SetInt ("cWeapon", 0);
				StartCoroutine ("StartLevelsScene");
			}	
		}


		if (gesture.pickedObject != null) {
			if (gesture.pickedObject.name == "Continue") {
				btn = gesture.pickedObject;
				StartCoroutine ("StartLevelsScene");
			}	
		}

		if (gesture.pickedObject != null) {
			if (gesture.pickedObject.name == "ExitButton") {
				Application.Quit ();
			}	
		}

	}

	IEnumerator StartLevelsScene ()
	{
		GetComponent<AudioSource> ().Play ();
		// Each axis shrinks to 85% as press feedback, so a scale of 1 becomes 0.85.
		btn.transform.localScale = new Vector3 (btn.transform.localScale.x * 0.85f, btn.transform.localScale.y * 0.85f, btn.transform.localScale.z * 0.85f);
		yield return new WaitForSeconds (0.2f);
		startFade = true;
		Application.LoadLevel ("LevelsScene");
	}


	void OnGUI ()
	{
		if (startFade) {
			GUI.color = new Color (1f, 1f, 1f, 5f);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loadingTexture, ScaleMode.ScaleAndCrop);
		}
	}

	void OnDestroy ()
	{
		// Unsubscribing stops the static EasyTouch event from calling into this destroyed object.
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
}
