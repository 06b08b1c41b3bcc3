/*
 * Picking up the key sets the linked door's doorKey flag, shows the key icon and destroys the
 * pickup after 0.2 seconds.
 */
using UnityEngine;

public class KeyScript : MonoBehaviour {

    public GameObject door;



    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GetComponent<AudioSource>().Play();
            if (door)
            {
                door.GetComponent<DoorScript>().doorKey = true;
            }
            GameMenu.FindObjectOfType<GameMenu>().ShowKeyImage();

            Destroy(gameObject, 0.2f);
        }
    }
}
