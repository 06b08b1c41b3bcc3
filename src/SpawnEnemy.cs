/*
 * Hidden spawn marker. Each frame it checks whether PlayerS is within 50 units, then spawns
 * enemyPrefab once at its own position and destroys itself.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
	public GameObject enemyPrefab;
	Transform myTransform;
	Transform playerTransform;

	bool spawned;

	public void Awake ()
	{
		GetComponent<MeshRenderer> ().enabled = false;
		myTransform = transform;
		playerTransform = 	GameObject.Find ("PlayerS").transform;
	}

	void Update ()
	{
		if (!spawned) {

			if (Vector3.Distance (myTransform.position, playerTransform.position) < 50) {

				Instantiate (enemyPrefab, transform.position, Quaternion.identity);
				spawned = true;
				Destroy (gameObject);
			
			}
		}
	}
}
