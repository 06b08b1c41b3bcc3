/*
 * Plays a weapon swap motion: lowers the object at tSpeed units per second until its local y
 * passes -0.5, then raises it until y reaches -0.1 and snaps it to the local origin, with
 * WeaponSmouth1 disabled throughout.
 */
using System.Collections;
using UnityEngine;

public class WeaponSmouthChange : MonoBehaviour
{
    public float tSpeed = 5f;

    public void WSmouthChange()
    {
        // Stopping MoveUp first lets a repeated call restart the lowering.
        StopCoroutine("MoveUp");
        StartCoroutine("MoveDown");
    }

    IEnumerator MoveDown()
    {
        GetComponent<WeaponSmouth1>().enabled = false;
        while (transform.localPosition.y > -0.5f)
        {
            transform.Translate(0, -tSpeed * Time.deltaTime, 0);
            yield return null;
        }

        StartCoroutine("MoveUp");
    }

    IEnumerator MoveUp()
    {
        while (transform.localPosition.y < -0.1f)
        {
            transform.Translate(0, tSpeed * Time.deltaTime, 0);
            yield return null;
        }
        transform.localPosition = Vector3.zero;
        GetComponent<WeaponSmouth1>().enabled = true;
    }
}
