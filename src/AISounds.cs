/*
 * Plays creature audio through the attached AudioSource: moveSound loops from Start, and the
 * damage, die and attack clips play as one-shots over it.
 */
using UnityEngine;
using RAIN.BehaviorTrees;
using RAIN.Minds;


public class AISounds : MonoBehaviour 
{
	public AudioClip moveSound;
	public AudioClip damageSound;
	public AudioClip dieSound;
	public AudioClip attackSound;
	AudioSource audioSource;
	
	void Start ()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		// Start needs an AudioSource on the same GameObject, and the one-shot methods reuse it.
		audioSource.clip = moveSound;
		audioSource.loop = true;
		audioSource.Play();
	}
	
		public void MoveSound() 
		{
		}
		
	public void DamageSound() 
	{
		
        // A clip that is not assigned is skipped instead of played.
        if(damageSound)
        {
            audioSource.PlayOneShot(damageSound);
            
        }
        
    }
	
	public void DieSound() 
	{
		
        if(dieSound)
        {
            audioSource.PlayOneShot(dieSound);
        }
      
    }
	
	public void AttackSound() 
	{
		
        if(attackSound)
        {
            audioSource.PlayOneShot(attackSound);
        }
        
    }
}
