/*
 * Lets the player get into and out of a car. A trigger collider records when the player is near.
 * CarButton is public and reads a button-up event, so it acts only when called in the frame the
 * button is released. It then starts ToCar or ToPlayer. These coroutines swap the player object
 * for the car camera and toggle the car's control scripts, audio mute, two RAIN entities and
 * rigidbody constraints. CarCraush forces the exit path.
 */
using UnityEngine;
using System.Collections;

// Этот скрипт находится на машине, отвечает за вход в машину и выход из нее

public class SitInCar : MonoBehaviour
{
	public AudioSource carAudio;
	BoxCollider objectTrigger;
	GameObject player;
	UnityStandardAssets.Vehicles.Car.CarUserControl carUserControl;
	UnityStandardAssets.Vehicles.Car.CarController carController;
	public GameObject carEntity;
	bool onTrigger;
	bool sitInCar;
	public GameObject carCamera;
	public GameObject focusParticles;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		carAudio = GetComponentInParent<AudioSource> ();
		objectTrigger = gameObject.GetComponent<BoxCollider> ();

		// These are searched for in the whole scene, not in this car's hierarchy.
		carUserControl =  FindObjectOfType<UnityStandardAssets.Vehicles.Car.CarUserControl> ();
		carController = FindObjectOfType<UnityStandardAssets.Vehicles.Car.CarController> ();

		// Control starts off, so the car ignores input until ToCar turns it on.
		carUserControl.enabled = false;
		carController.enabled = false;
	}

	// Проверка на нажатие
	public void CarButton ()
	{
		if (ETCInput.GetButtonUp ("CarButton")) {

			// Both checks run in one call. ToPlayer clears sitInCar only after its wait, so the
			// second check still sees true in this frame.
			if (onTrigger && sitInCar) {
				StartCoroutine ("ToPlayer");
			}

			// Entry is refused once CarHealth.currentHealth is 0 or less.
			if (onTrigger && !sitInCar && FindObjectOfType<CarHealth> ().currentHealth > 0) {
				StartCoroutine ("ToCar");
			}
		}
	}

	IEnumerator ToCar ()
	{
		yield return new WaitForSeconds (0.2f);
		sitInCar = true;
		objectTrigger.enabled = false;
		// PlayerS is parented to the car while the player object is inactive, and ToPlayer moves
		// it back. SpawnEnemy measures distance to PlayerS, so spawners react to the car while
		// driving.
		GameObject.Find ("PlayerS").transform.parent = gameObject.transform;
		FindObjectOfType<GameMenu> ().ShowCarGUI ();
		player.SetActive (false);
		carCamera.SetActive (true);
		GetComponentInParent<AudioSource> ().mute = false;
		// Children 0 and 1 of carEntity must each carry an EntityRig. ToPlayer deactivates both.
		carEntity.transform.GetChild (0).GetComponent<RAIN.Entities.EntityRig> ().Entity.ActivateEntity ();
		carEntity.transform.GetChild (1).GetComponent<RAIN.Entities.EntityRig> ().Entity.ActivateEntity ();
		// Freeing the constraints lets the car move, and ToPlayer freezes position again.
		GetComponentInParent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		carController.enabled = true;
		carUserControl.enabled = true;
		focusParticles.GetComponent<ParticleSystem> ().Stop ();
	}

	IEnumerator ToPlayer ()
	{	
		// The car is halted before the half-second wait, so it is still when the player reappears.
		gameObject.transform.parent.gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
		yield return new WaitForSeconds (0.5f);
		sitInCar = false;
		objectTrigger.enabled = true;
		FindObjectOfType<GameMenu> ().HideCarGUI ();
		// The offset uses world axes, not the car's facing. For example, a car at (10,0,5) puts
		// the player at (6,1,6).
		player.transform.position = new Vector3 (gameObject.transform.position.x - 4, gameObject.transform.position.y + 1, gameObject.transform.position.z + 1);
		player.SetActive (true);
		GameObject.Find ("PlayerS").transform.parent = player.transform;
		carCamera.SetActive (false);
		GetComponentInParent<AudioSource> ().mute = true;
		carUserControl.enabled = false;
		carController.enabled = false;
		carEntity.transform.GetChild (0).GetComponent<RAIN.Entities.EntityRig> ().Entity.DeactivateEntity ();
		carEntity.transform.GetChild (1).GetComponent<RAIN.Entities.EntityRig> ().Entity.DeactivateEntity ();
		GetComponentInParent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition;
		// The focus particles come back only for a car that still has health.
		if (FindObjectOfType<CarHealth> ().currentHealth > 0) {
			focusParticles.GetComponent<ParticleSystem> ().Play ();
		}
	}

	/// <summary>
	/// Forces an exit without the onTrigger or sitInCar checks.
	/// </summary>
	public void CarCraush ()
	{
		StartCoroutine ("ToPlayer");
	}	

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			onTrigger = true;
			if (FindObjectOfType<GameMenu> () != null && FindObjectOfType<CarHealth> ().currentHealth > 0) {
				FindObjectOfType<GameMenu> ().ShowSitInCarButton ();
			}

			// Removes a CarAudiosourceDetect component found in the scene whenever the player
			// enters and one exists.
			if (FindObjectOfType<CarAudiosourceDetect> () != null) {
				Destroy (FindObjectOfType<CarAudiosourceDetect> ());
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			onTrigger = false;
			if (FindObjectOfType<GameMenu> () != null) {
				FindObjectOfType<GameMenu> ().HideSitInCarButton ();
			
			}
		}
	}
}
