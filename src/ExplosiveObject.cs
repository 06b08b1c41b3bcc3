using UnityEngine;

/// <summary>
/// On objects tagged Metal. Weapons and the car damage it; at no health it explodes.
/// </summary>
public class ExplosiveObject : MonoBehaviour {

	public GameObject explosion;
	public float health = 100;
	bool exploded;

	public void ApplyDamage (float damage) {
		health -= damage;
		// Several pellets can hit in one frame, but the object explodes only once.
		if (health <= 0 && !exploded)
		{
			exploded = true;
			if (explosion)
			{
				Instantiate(explosion, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}
}
