/*
 * Damages enemies and the car on collisions, reading speed from the scene's CarController found in
 * Start. Sustained contact with an enemy above speed 5 takes 25 "aiHealth" per 0.15 s, while hard
 * impacts damage the car and metal objects.
 */
using UnityEngine;

public class CarColliderHit : MonoBehaviour {

    public AudioClip carHit;

    UnityStandardAssets.Vehicles.Car.CarController carController;

    float damage = 0;
    /// <summary>
    /// Contact time summed across OnCollisionStay calls; reset only after a hit, so leftover time
    /// carries into the next contact.
    /// </summary>
    float t = 0;
	// Use this for initialization
	void Start () {
        carController = FindObjectOfType<UnityStandardAssets.Vehicles.Car.CarController>();
	}

    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Enemy"&& carController.carSpeed > 5f)
        {
			t += Time.deltaTime;
			// At 50 fps each frame adds 0.02 s, so eight frames (0.16 s) trigger one hit.
			if(t > 0.15f){
				collisionInfo.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<bool>("getDamage",true);

				int health = collisionInfo.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<int> ("aiHealth");
				health -= 25;
				collisionInfo.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<int>("aiHealth",health);
				if (health <= 0) {
					collisionInfo.collider.gameObject.AddComponent<DestroyAI> ();
				}
				t = 0;
			}

        }
    }

    void OnCollisionEnter(Collision collision)
    {
        damage = carController.carSpeed;
        if (collision.gameObject.tag != "Enemy" && collision.gameObject.name != "Terrain" && collision.gameObject.tag == "Untagged" && damage > 7)
        {
            GetComponent<AudioSource>().PlayOneShot(carHit);
            FindObjectOfType<CarHealth>().ApplyDamage(damage);
        }
        // Metal hits deal a fixed 100 rather than speed-based damage; they need speed above 10.
        if (collision.gameObject.tag == "Metal" && damage > 10)
        {
            collision.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(100);
            FindObjectOfType<CarHealth>().ApplyDamage(100);
        }

    }
}
