using UnityEngine;

/* This script is used on the Player. It keeps track of the character's health.
It also keeps track of the health regeneration.
*/

public class PlayerHealth : MonoBehaviour
{
	public Texture damageTexture;
	public AudioClip damageSound;
	public AudioClip dieSound;
	/// <summary>
	/// Maximum health. Regeneration stops here, and at 100 the damage overlay is fully transparent.
	/// </summary>
	private int health = 100;  // Жизнь игрока
    public float currentHealth;
    public float regenerationSpeed = 3.0f;    // Скорость регенерации
	float damageForce;

	bool restartCurrentLevel;
	bool playSound;
	float t;
	float tRegeneration;
	// Initialization

	void Start (){
		   regenerationSpeed = 3.0f;
		   currentHealth = health;
    }
	
	// Track health, handle regeneration... and death

	void Update (){

		// Handle waiting until regeneration
        if (tRegeneration >= 0)
            tRegeneration -= Time.deltaTime;
        else if (currentHealth < health) // Если текущее значение меньше  чем максимальное здоровье  - Regeneration
            currentHealth += regenerationSpeed * Time.deltaTime;    // Увеличь текущее здоровье с Speed
		
        // Runs every frame while dead. Regeneration is set to zero so health cannot climb back.
        if (currentHealth <= 0){    /// Смерь
            regenerationSpeed = 0;    // больше не раегенерируеться
            Camera.main.transform.localPosition = Vector3.Slerp(Camera.main.transform.localPosition, Vector3.zero, Time.deltaTime * 7);
            if (!playSound)
            {
                GetComponent<AudioSource>().PlayOneShot(dieSound);
                playSound = true;
            }
			// t measures time since death; after 1.5 s the game-over menu is shown once.
			t += Time.deltaTime;
        }
		
		if(t > 1.5f){
			if(!restartCurrentLevel){
			FindObjectOfType<GameMenu>().ShowGameOver();
			restartCurrentLevel = true;
			}
		}
		
		 
	}
	
	// Display damage texture, the more damage you take the more you see
	
	void OnGUI (){
		
		// Alpha is 1 - currentHealth/health: 100 health gives 0, 40 gives 0.6, and 0 or less gives
		// a fully opaque overlay.
		GUI.color =  new Color(1, 1, 1, 1 - (currentHealth / health));
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), damageTexture);
		
	}
	
	// Apply damage function to be called from any script 
	
	public void ApplyDamage (float damage){
		// Each hit restarts a 5 s wait before regeneration. At 3 per second, refilling 60 health
		// then takes 20 s more.
		tRegeneration = 5;
		currentHealth -= damage;
		GetComponent<AudioSource>().PlayOneShot(damageSound);
	}
}
