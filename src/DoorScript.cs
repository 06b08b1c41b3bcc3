/*
 * Opens a door when the player enters its trigger with doorKey set. Otherwise it asks GameMenu to
 * show its hint image, and hides it again when the player leaves.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

    public GameObject d1;
    public GameObject d2;
    public bool doorKey = false;
    

	
	

    /// <summary>
    /// SwitchScript also calls this. It starts the DoorAnimation on each assigned door leaf, then
    /// removes this component so the triggers stop reacting.
    /// </summary>
    public void OpenDoor()
    {
        GetComponent<AudioSource>().Play();
        if (d1)
        {
            d1.GetComponent<DoorAnimation>().doorAnim = true;
        }
        if (d2)
        {
            d2.GetComponent<DoorAnimation>().doorAnim = true;
        }
        Destroy(this);
    }
    public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
        {
            if (doorKey )
            {
                OpenDoor();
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
}
