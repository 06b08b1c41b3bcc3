/*
 * Plays warning_particles on key 1 and focus_particles on key 2, and draws on-screen labels that
 * describe these keys.
 */
using UnityEngine;

public class particle_Trigger : MonoBehaviour 
{
	public ParticleSystem warning_particles;
	public ParticleSystem focus_particles;
	// Update is called once per frame

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Alpha1)) 
		{
			// The isPlaying check keeps a repeated press from restarting an effect that is already
			// running.
			if (!warning_particles.isPlaying) 
			{
				warning_particles.Play();		
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha2)) 
		{
			if (!focus_particles.isPlaying) 
			{
				focus_particles.Play();		
			}
		}
	}
	
	void OnGUI() 
	{
		GUI.Label (new Rect (50, 50, 400, 50), "Pressing the following keys triggers the particle effects:");
		GUI.Label (new Rect (50, 75, 200, 50), "Key 1 - Warning particles");
		GUI.Label (new Rect (50, 100, 200, 50), "Key 2 - Focus particles");
	}
}
