/*
 * Positions the held weapon for walking bob and zoom. Update samples the movement axes, and
 * FixedUpdate turns them into a clamped offset, adds it to the rest or zoom offset, and eases the
 * local position there. EnableZoom, called by the weapon controllers, switches the target and
 * briefly speeds up the easing.
 */
using UnityEngine;

public class WeaponSmouth1 : MonoBehaviour {

    /// <summary>
    /// When set, the tighter 0.007 clamp and a separate zoom offset are used.
    /// </summary>
    public bool mp5;
    Vector3 def;
    Vector3 defZoom;
    Vector3 defZoomMp5;
    Vector3 end;

    float bobTime;
    float zoomTime;

    private float smooth = 1.2f;
    private float amount = 0.017f;
    private float MaxAmount = 0.017f;
    private float MaxAmountMp5 = 0.007f;

    float factorX;

    float factorY;

    bool enableZoom;

    float h;
    float v;

    void OnEnable()
    {
        // The rest target is the parent's origin, and the zoom targets lie toward negative x and
        // positive y. Setting them here doesn't move the object.
        def = Vector3.zero;
        defZoom = new Vector3(-0.07f, 0.02f, 0f);
        defZoomMp5 = new Vector3(-0.0235f, 0.004f, 0f);
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
        }
        else
        {
            h = ETCInput.GetAxis("Horizontal");
            v = ETCInput.GetAxis("Vertical");
        }
    }

	void FixedUpdate () {
        // EnableZoom sets zoomTime to 0.2. While it is positive, smooth is 25, so the zoom change
        // happens quickly.
        if (zoomTime >= 0)
        {
            zoomTime -= Time.deltaTime;
        }

        // bobTime cycles every 0.7 s while moving forward or back: 0.3 s at rest, then 0.4 s
        // dipped by |v| × 0.017.
        if (Mathf.Abs(v) > 0)
        {
            bobTime += Time.deltaTime;

            if (bobTime > 0.3f)
            {
                if (zoomTime <= 0)
                {
                    smooth = 1.7f;
                }
                else
                {
                    smooth = 25f;
                }
                // The dip depends only on |v|, so moving backward bobs like moving forward. With v
                // = 1 the dip is 0.017, or 0.007 after the mp5 clamp.
                factorY = -Mathf.Abs(v) * amount;
                // Sideways input moves the weapon half as far, opposite in sign: h = 1 gives
                // -0.0085.
                factorX = -h * amount / 2;
            }
            else
            {
                if (zoomTime <= 0)
                {
                    smooth = 2.5f;
                }
                else
                {
                    smooth = 25f;
                }
                factorY = 0;
                factorX = 0;
            }
            if (bobTime > 0.7f)
            {
                bobTime = 0;
            }
        }
        else
        {
            // Standing still sets the target offset to zero and restarts the bob cycle.
            if (zoomTime <= 0)
            {
                smooth = 3f;
            }
            else
            {
                smooth = 25f;
            }
            factorY = 0;
            factorX = 0;
            bobTime = 0;
        }

        if (!mp5)
        {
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
        }
        else
        {
            if (factorX > MaxAmountMp5)
            {
                factorX = MaxAmountMp5;
            }
            if (factorX < -MaxAmountMp5)
            {
                factorX = -MaxAmountMp5;
            }

            if (factorY > MaxAmountMp5)
            {
                factorY = MaxAmountMp5;
            }
            if (factorY < -MaxAmountMp5)
            {
                factorY = -MaxAmountMp5;
            }
        }

        if (enableZoom)
        {
            if (mp5)
            {
                end = new Vector3(defZoomMp5.x + factorX, defZoomMp5.y + factorY, defZoomMp5.z);
            }
            else
            {
                end = new Vector3(defZoom.x + factorX, defZoom.y + factorY, defZoom.z);
            }
        }
        else
        {
            end = new Vector3(def.x + factorX, def.y + factorY, def.z);
        }
        // Each step covers deltaTime × smooth of the remaining distance, where deltaTime is the
        // fixed step here. With a 0.02 s step, smooth 3 covers 6 % and smooth 25 covers half.
        transform.localPosition = Vector3.Lerp(transform.localPosition, end, Time.deltaTime * smooth);
    }

    public void EnableZoom (bool z)
    {
        enableZoom = z;
        // The callers set the camera field of view; this method only changes the target offset and
        // the fast-easing window.
        zoomTime = 0.2f;
    }
}
