/*
 * Runs a timed rotate-and-move animation once another script sets doorAnim, then removes itself.
 */
using UnityEngine;


public class DoorAnimation : MonoBehaviour {

    public bool doorAnim;
    public float xRSpeed;
    public float zRSpeed;
    public float xMSpeed;
    public float yMSpeed;
    public float yTime = 1f;
    public float yRSpeed = 100;
    public float zMSpeed = 2;
    private float y;

	
	
	

	
	
	
	void Update () {
	
        if (doorAnim)
        {
            // y counts elapsed seconds; with yTime 1 and zMSpeed 2, the object moves about 2 local
            // units along z.
            if (y < yTime)
            {
                y += Time.deltaTime;
                this.transform.Rotate(xRSpeed * Time.deltaTime, yRSpeed * Time.deltaTime, zRSpeed * Time.deltaTime);
                this.transform.Translate(xMSpeed * Time.deltaTime, yMSpeed * Time.deltaTime, zMSpeed * Time.deltaTime);
            }
            else
            {
                Destroy(this);
            }
        }
	
	}
}
