/*
 * A lever that works only once generator is true; GeneratorScript sets it when it starts out
 * false. It then animates its handle, changes its shader, opens the linked door and removes
 * itself. Otherwise it shows GameMenu's hint image until the player leaves.
 */
using UnityEngine;

public class SwitchScript : MonoBehaviour 
{
	
	Shader lightOffShader; 
	
	float t;
	public GameObject door;
	public Transform ruchka;
	public bool generator = true;
	
	// Use this for initialization
	public void Start () 
	{	
		lightOffShader = Shader.Find("Mobile/Diffuse");
	}

	public void OnTriggerEnter (Collider other) 
	{
		if(other.gameObject.tag == "Player" )
		{
			if (generator)
			{
				GetComponent<AudioSource>().Play();
				// ruchka must carry a DoorAnimation, which moves the handle.
				ruchka.gameObject.GetComponent<DoorAnimation>().doorAnim = true;
				LightOff();
				if (door)
				{
					door.GetComponent<DoorScript>().OpenDoor();
				}
				// Removing the component stops further trigger handling.
				Destroy(this);
				
			}
			else
			{
                GameMenu.FindObjectOfType<GameMenu>().ShowKImage();
			}
			
		} 
	}

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameMenu.FindObjectOfType<GameMenu>().HideKImage();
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
