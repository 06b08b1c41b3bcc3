/*
 * Drives a single-ray weapon in two modes. With automat set, holding fire repeats shots at the
 * fireSpeed interval; otherwise each press fires once. Update advances the shot timer, toggles
 * zoom, shows the flash, clears reloadIdle through AfterReloadFix, and routes fire and reload
 * input. Fire spends one round and writes reduced health into the hit enemy's AI memory. Reload
 * refills the magazine from the reserve in one step and blocks firing for the reload clip's
 * length. Counts go to the GameMenu through AmmoReload, and activation shows or hides the matching
 * HUD image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponController : MonoBehaviour {

    /// <summary>
    /// Magazine capacity. _bullets is the loaded count and bullets the reserve.
    /// </summary>
    public int bulletsClip = 30;
    public int bullets = 65;
    public int _bullets = 30;

    public float fireSpeed = 0.16f;
    /// <summary>
    /// Counts up to fireSpeed, and a shot is allowed only once it gets there. Fire sets it to 0 and
    /// Reload to minus the reload clip length. With 0.16, held fire gives at most about 6 shots per
    /// second.
    /// </summary>
    private float _fireSpeed;

    public GameObject animObject;
    public GameObject muzzleFlash;
    public GameObject metalHit;

    public AudioClip soundFire;
    public AudioClip soundReload;
    public AudioClip soundEmpty;

    public int damage = 20;
    /// <summary>
    /// Largest camera-local x and y offset of a shot against a forward of 1. A value of 0 fires
    /// straight along the camera axis.
    /// </summary>
    public float tochnost;

    private float xRange;
    private float yRange;

    private float muzzleFlashTime;

    private bool _zoom;
    private RaycastHit hit;
    /// <summary>
    /// Set by Reload and cleared by AfterReloadFix once the timer nears fireSpeed.
    /// </summary>
    private bool reloadIdle;

    public bool automat;
    private bool emptySoundReady = true;

    void OnEnable()
    {
        MyStart();
    }

    /// <summary>
    /// Picks the HUD image from the exact object name, "Pistolet" or "Kalash", then shows the ammo
    /// panel and pushes the counts. OnEnable calls it on every activation.
    /// </summary>
    public void MyStart()
    {
        if (gameObject.name == "Pistolet")
        {
            FindObjectOfType<GameMenu>().ShowPistoletImage();
        }

        if (gameObject.name == "Kalash")
        {
           FindObjectOfType<GameMenu>().ShowAvtomatImage();
        }

        FindObjectOfType<GameMenu>().ShowAmmo();
        AmmoReload();
    }

	// Use this for initialization
	void Start () {
        // Keeps the loaded count within capacity: 40 with bulletsClip 30 becomes 30.
        if (_bullets > bulletsClip)
        {
            _bullets = bulletsClip;
        }
	}

	// Update is called once per frame
	void Update () {
        //set up weapon's fire speed
        if (_fireSpeed < fireSpeed)
        {
            _fireSpeed += Time.deltaTime;
        }
        //start or cease zoom by press button
        if (ETCInput.GetButtonDown("ZoomButton"))
        {
            _zoom = !_zoom;
            if (_zoom)
            {
                Camera.main.fieldOfView = 40f;
                GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(true);
            }
            else
            {
                Camera.main.fieldOfView = 55f;
                GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(false);
            }
        }

        // Runs before the fire check, so reloadIdle matches this frame's timer.
        AfterReloadFix();

        //enable disable flash of weapon
        if (muzzleFlashTime < 0)
        {
            muzzleFlash.GetComponent<Renderer>().enabled = true;
            muzzleFlashTime += Time.deltaTime;
        }
        else
        {
            muzzleFlash.GetComponent<Renderer>().enabled = false;
        }

        //fire
        if (automat)
        {
            // GetButton is true on every held frame, so automatic fire repeats whenever the timer
            // allows. The other branch's GetButtonDown needs a fresh press for each shot.
            if (ETCInput.GetButton("AttackButton") && _fireSpeed >= fireSpeed)
            {
                // With the magazine empty but reserve left, the press reloads instead of firing.
                if (bullets + _bullets > 0)
                {
                    if (_bullets > 0)
                    {
                        Fire();
                    }
                    else Reload();
                }
                else
                {
                    // The emptySoundReady flag lets the empty click play at most once per 0.5 s
                    // while the button is held.
                    if (emptySoundReady)
                    {
                        StartCoroutine("EmptySound");
                    }
                }
            }
        }
        else
        {
            if (ETCInput.GetButtonDown("AttackButton") && _fireSpeed >= fireSpeed)
            {
                if (bullets + _bullets > 0)
                {
                    if (_bullets > 0)
                    {
                        Fire();
                    }
                    else Reload();
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEmpty);
                }
            }
        }
        //reload by press button
        if (ETCInput.GetButtonDown("ReloadButton"))
        {
            // If the magazine is full or the reserve is empty, Reload only refreshes the HUD.
            Reload();
        }

	}

    //framerate fix. Don`t recomendate to change
    private void AfterReloadFix()
    {
        // Clears reloadIdle once the timer is within 0.1 s of fireSpeed in automatic mode, or
        // within 0.5 s otherwise. With fireSpeed 0.16 and automat set, that happens when the timer
        // reaches 0.06.
        if (automat)
        {
            if (_fireSpeed + 0.1f >= fireSpeed && reloadIdle)
            {
                reloadIdle = false;
            }
        }
        else
        {
            if (_fireSpeed + 0.5f >= fireSpeed && reloadIdle)
            {
                reloadIdle = false;
            }
        }
    }
    
    //function wich do raycast processin and if we see that ray was touch 'enemy' tag we do some damage
    private void Fire()
    {
        _fireSpeed = 0;
        // Stopping and then playing restarts the Fire clip from its first frame on each shot.
        animObject.GetComponent<Animation>().Stop("Fire");
        animObject.GetComponent<Animation>().Play("Fire");
        // The flash shows for about 0.1 s while Update counts this back up to 0.
        muzzleFlashTime = -0.1f;
        muzzleFlash.transform.Rotate(0, 0, 150);
        _bullets--;

        GetComponent<AudioSource>().clip = soundFire;
        GetComponent<AudioSource>().Play();

        // The offset is drawn per shot. For example, tochnost 0.05 keeps the ray within about 2.9
        // degrees per axis.
        xRange = Random.Range(-tochnost, tochnost);
        yRange = Random.Range(-tochnost, tochnost);
        Vector3 f = Camera.main.transform.TransformDirection(xRange, yRange, 1);

        // The ray reaches 100 units and acts only on the first collider hit.
        if (Physics.Raycast(Camera.main.transform.position, f, out hit, 100))
        {
            if (hit.collider.gameObject.tag != "Enemy")
            {
                var hitPointRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                // The effect sits 0.001 off the surface along its normal, with its up axis matched
                // to the normal, and is removed after 1 second.
                var SpawnedHit = (GameObject)Instantiate(metalHit, hit.point + hit.normal * 0.001F, hitPointRotation);

                // On a rigidbody the effect is parented so it follows the body, which is pushed
                // with force 10 along the shot direction.
                if (hit.transform.GetComponent<Rigidbody>())
                {
                    SpawnedHit.transform.parent = hit.transform;
                    hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(f.normalized * 10, hit.point);
                }

                Destroy(SpawnedHit, 1);

            }
            // Metal-tagged objects get the impact effect and also 100 damage.
            if (hit.collider.gameObject.tag == "Metal")
            {
                hit.collider.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(100);
            }

            if (hit.collider.gameObject.tag == "Enemy")
            {
                //take damage
                hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<bool>("getDamage", true);

                //take away bot`s health
                int _health = hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<int>("aiHealth");

                // Headshot is judged by height above the enemy's feet: above 1.7, 20 damage becomes 60.
                if (hit.point.y - hit.transform.position.y > 1.7f)
                {
                    _health -= damage * 3;
                }
                else
                {
                    _health -= damage;
                }

                hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<int>("aiHealth", _health);

                //inspect bot`s is he died?
                if (_health <= 0)
                {
                    hit.collider.gameObject.AddComponent<DestroyAI>();
                }
            }
        }

        // The HUD updates after every shot, hit or miss.
        AmmoReload();
    }


    //function wich reload all bullets.
    //present reload animation
    private void Reload()
    {
        muzzleFlash.GetComponent<Renderer>().enabled = false;
        // Nothing moves when the reserve is empty or the magazine is already full.
        if (bullets != 0 && _bullets != bulletsClip)
        {
            // With capacity 30, 12 loaded and 65 in reserve become 30 and 47. With 12 loaded and
            // only 10 in reserve there isn't enough, so all 10 move, leaving 22 and 0.
            if (bullets + _bullets >= bulletsClip)
            {
                bullets -= bulletsClip - _bullets;
                _bullets = bulletsClip;
            }
            else
            {
                _bullets += bullets;
                bullets = 0;
            }

            // A negative timer delays the next shot by the clip length plus fireSpeed, for example
            // 2.16 s for a 2 s clip with fireSpeed 0.16.
            _fireSpeed = -animObject.GetComponent<Animation>()["Reload"].length;

            animObject.GetComponent<Animation>().CrossFade("Reload");

            GetComponent<AudioSource>().clip = soundReload;
            GetComponent<AudioSource>().Play();
            reloadIdle = true;
        }
        //reload what we even spare 0 bullet we will correctly udate ui ammo
        AmmoReload();
    }

    //set new ammo
    public void AmmoReload()
    {
        FindObjectOfType<GameMenu>().SetAmmo(_bullets, bullets);
    }

    //little coroutine wich play empty sound(play it only 1 time in 0.5sec)
    IEnumerator EmptySound()
    {
        // Clears emptySoundReady for 0.5 s to space out empty clicks.
        emptySoundReady = false;
        GetComponent<AudioSource>().PlayOneShot(soundEmpty);
        yield return new WaitForSeconds(0.5f);
        emptySoundReady = true;
    }

    void OnDisable()
    {
        // Each GameMenu call is guarded by a lookup, so disabling with no GameMenu in the scene
        // does nothing.
        if(gameObject.name=="Pistolet"&&FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HidePistoletImage();
        }
        if (gameObject.name == "Kalash" && FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HideAvtomatImage();
        }
        if (FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HideAmmo();
        }
    }
}
