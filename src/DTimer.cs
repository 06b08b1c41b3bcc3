using UnityEngine;

public class DTimer : MonoBehaviour {

	public float timer = 60;
	
	// Update is called once per frame
	void Update () 
	{
		// With the default 60, the object is removed about a minute after it starts updating.
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			Destroy(gameObject);
		}
	}
}
