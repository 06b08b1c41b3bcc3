using UnityEngine;

public class CarHealth : MonoBehaviour {

	private int health = 100;
	public float currentHealth;
	bool crash;

	void Start () {
		currentHealth = health;
	}

	public void ApplyDamage (float damage) {
		currentHealth -= damage;
		// The first time health runs out, the driver is thrown out of the wreck.
		if (currentHealth <= 0 && !crash)
		{
			crash = true;
			FindObjectOfType<SitInCar>().CarCraush();
		}
	}
}
