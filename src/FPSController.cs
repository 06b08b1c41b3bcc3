using UnityEngine;

/// <summary>
/// Moves the player with the on-screen stick and turns it with the look axis.
/// </summary>
public class FPSController : MonoBehaviour {

	public float moveSpeed = 5f;
	public float rotateSpeed;

	void Start () {
		// The same default that the settings panel shows for "C".
		rotateSpeed = PlayerPrefs.GetFloat("C", 15);
	}

	void Update () {
		// Moves in the player's own axes, so forward is where the player faces.
		transform.Translate(ETCInput.GetAxis("Horizontal") * moveSpeed * Time.deltaTime, 0, ETCInput.GetAxis("Vertical") * moveSpeed * Time.deltaTime);
		transform.Rotate(0, ETCInput.GetAxis("Mouse X") * rotateSpeed * Time.deltaTime, 0);
	}
}
