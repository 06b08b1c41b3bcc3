/*
 * Sways the object against look input. Update samples the mouse axes, from Unity Input in the
 * Windows editor and ETCInput elsewhere. FixedUpdate eases the local position toward the starting
 * position, offset opposite to that movement.
 */
using UnityEngine;

public class WeaponSmouth : MonoBehaviour {

    Vector3 def;

    private float smooth = 1f;
    private float amount = 0.01f;
    private float MaxAmount = 0.05f;

    float mouseX;
    float mouseY;

    float factorX;

    float factorY;

	void Start () {
        def = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
        //editor debuging
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            mouseX = Input.GetAxis("Mouse X");
            mouseY = Input.GetAxis("Mouse Y");
        }
        else
        {
            mouseX = ETCInput.GetAxis("Mouse X");
            mouseY = ETCInput.GetAxis("Mouse Y");
        }
	}

    void FixedUpdate()
    {
        // The offset is 0.01 per axis unit, opposite in sign and clamped to ±0.05: mouseX 3 gives
        // -0.03, and mouseX 10 gives -0.05.
        factorX = -mouseX * amount;
        factorY = -mouseY * amount;

        if (factorX > MaxAmount)
        {
            factorX = MaxAmount;
        }
        if (factorX < -MaxAmount)
        {
            factorX = -MaxAmount;
        }

        if (factorY > MaxAmount)
        {
            factorY = MaxAmount;
        }
        if (factorY < -MaxAmount)
        {
            factorY = -MaxAmount;
        }

        Vector3 final = new Vector3(def.x + factorX, def.y + factorY, def.z);
        transform.localPosition = Vector3.Lerp(transform.localPosition, final, Time.deltaTime * smooth);
    }

}
