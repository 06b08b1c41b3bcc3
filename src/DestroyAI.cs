using UnityEngine;

/// <summary>
/// Added to an enemy's collider when its health runs out. A collider that has one counts as
/// killed and takes no more damage.
/// </summary>
public class DestroyAI : MonoBehaviour {

	void Start () {
		// The sounds may sit on this object or on one above it.
		AISounds sounds = GetComponentInParent<AISounds>();
		if (sounds)
		{
			sounds.DieSound();
		}
		// The delay lets the die sound play before the enemy is removed.
		Destroy(gameObject, 2f);
	}
}
