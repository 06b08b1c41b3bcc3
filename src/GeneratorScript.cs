/*
 * When the player touches it while kanistra is true, it plays a sound, switches its materials to
 * the Mobile/Diffuse shader, sets the linked switch's generator flag and removes itself.
 */
using UnityEngine;

public class GeneratorScript : MonoBehaviour {

    public bool kanistra = true;
    public GameObject switchObject;
    Shader lightOffShader;

	public void Start ()
    {
        // Looked up once here for later use by LightOff.
        lightOffShader = Shader.Find("Mobile/Diffuse");

    }
	

   public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && kanistra)
		{
			GetComponent<AudioSource>().Play();
			LightOff();
			if (switchObject)
			{
				switchObject.GetComponent<SwitchScript>().generator = true;
			}
			Destroy(this);
		}
	}

	public void LightOff()
	{
		Renderer[] r = GetComponentsInChildren<Renderer>(); 
		foreach (Renderer g in r) 
		{
			foreach (Material m in g.materials)
			{
				m.shader = lightOffShader;
			}
		}
	}
}
