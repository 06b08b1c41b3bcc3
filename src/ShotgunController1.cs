/*
 * Runs a shotgun that keeps two ammo counts, _bullets in the magazine and bullets in reserve, and
 * sends both to GameMenu on enable, after each shot and after each loaded shell. Update advances a
 * cooldown timer, _fireSpeed, toward fireSpeed and reads the zoom, attack and reload buttons. A
 * shot needs a full timer and spends one shell on 15 random raycasts that spawn hit effects, push
 * rigidbodies and lower enemy health stored in RAIN AI working memory. Reloading is a coroutine
 * that loads one shell per cooldown, and firing cuts it short.
 */
using System;
using UnityEngine;
using System.Collections;

public class ShotgunController1 : MonoBehaviour
{
    public GameObject animObject;
    public GameObject muzzleFlash;
    public GameObject metalHit;
    public AudioClip soundFire;
    public AudioClip soundReload;
    public AudioClip soundEmpty;
    /// <summary>
    /// Magazine capacity; Start clamps _bullets to it and reloading fills _bullets up to it.
    /// </summary>
    public int bulletsClip = 8;
    /// <summary>
    /// Reserve shells, reduced by one for each shell loaded.
    /// </summary>
    public int bullets = 16;
    /// <summary>
    /// Shells in the magazine, reduced by one per shot.
    /// </summary>
    public int _bullets = 8;
    /// <summary>
    /// Seconds between shots; _fireSpeed counts up from 0 after each shot or loaded shell and must
    /// reach this value.
    /// </summary>
    public float fireSpeed = 1.08f;
    private float _fireSpeed = 0f;
    private int damage = 6;
    private float xRange, yRange;
    /// <summary>
    /// Negative while the flash should show; Fire sets it to -0.1 and Update counts it back up past
    /// zero.
    /// </summary>
    private float muzzleFlashTime;
    private bool _zoom;


    // Use this for initialization
    private void OnEnable()
    {
        MyStart();
    }


    public void MyStart()
    {
        if (gameObject.name == "Shotgun")
        {
            FindObjectOfType<GameMenu>().ShowShotgunImage();
        }
        FindObjectOfType<GameMenu>().ShowAmmo();
        AmmoReload();
    }


    // Use this for initialization
    void Start()
    {
        if (_bullets > bulletsClip)
        {
            _bullets = bulletsClip;
        }
    }

    RaycastHit hit;

    // Update is called once per frame
    void Update()
    {
        // The timer stops growing once it reaches fireSpeed.
        if (_fireSpeed < fireSpeed)
        {
            _fireSpeed += Time.deltaTime;
        }

        if (ETCInput.GetButtonDown("ZoomButton"))
        {
            _zoom = !_zoom;
            // Zoom narrows the view to 40 degrees and restores 55, telling WeaponSmouth1 either
            // way.
            if (_zoom)
            {
                Camera.main.fieldOfView = 40;
                GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(true);
            }
            else
            {
                Camera.main.fieldOfView = 55;
                GameObject.Find("PlayerWeapons").GetComponent<WeaponSmouth1>().EnableZoom(false);
            }
        }

        if (muzzleFlashTime < 0.0f)
        {
            muzzleFlash.GetComponent<Renderer>().enabled = true;
            muzzleFlashTime += Time.deltaTime;
        }
        else
        {
            muzzleFlash.GetComponent<Renderer>().enabled = false;
        }

        if (ETCInput.GetButtonDown("AttackButton"))
        {
            if (_fireSpeed >= fireSpeed)
            {
                // An empty magazine with reserve left starts a reload instead of firing; with no
                // ammo at all only the empty sound plays.
                if (bullets + _bullets > 0)
                {
                    if (_bullets > 0)
                    {
                        // Firing during a reload ends the reload coroutine, so a shot interrupts
                        // shell loading.
                        if (reloading)
                            StopCoroutine("StartReload");
                        Fire();
                    }
                    else
                    {
                        StartCoroutine("StartReload");
                    }
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEmpty);
                }
            }
        }

        if (ETCInput.GetButtonDown("ReloadButton"))
        {
            StartCoroutine("StartReload");
        }
    }

    void Fire()
    {
        _fireSpeed = 0.0f;
        animObject.GetComponent<Animation>().Stop("Fire");
        animObject.GetComponent<Animation>().CrossFade("Fire", 0.5f);
        muzzleFlashTime = -0.1f;
        // Turning the flash 150 degrees per shot shows each flash at a different angle.
        muzzleFlash.transform.Rotate(0.0f, 0.0f, 150);

        _bullets -= 1;


        AmmoReload();

        GetComponent<AudioSource>().clip = soundFire;
        GetComponent<AudioSource>().Play();
        int i = 0;
        // 15 pellets, each aimed with x and y offsets up to 0.12 against a forward of 1, about 6.8
        // degrees off centre per axis, out to 50 units.
        while (i < 15)
        {
            xRange = UnityEngine.Random.Range(-0.12f, 0.12f);
            yRange = UnityEngine.Random.Range(-0.12f, 0.12f);
            Vector3 dir = Camera.main.transform.TransformDirection(xRange, yRange, 1);
            if (Physics.Raycast(Camera.main.transform.position, dir, out hit, 50f))
            {
                if (hit.collider.gameObject.tag != "Enemy")
                {
                    Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                    // The effect is lifted 0.001 along the normal so it sits just off the surface,
                    // parented to rigidbodies so it moves with them, and removed after one second.
                    GameObject metalHitClone = Instantiate(metalHit, hit.point + hit.normal * 0.001f, hitRotation) as GameObject;
                    if (hit.transform.GetComponent<Rigidbody>())
                    {
                        metalHitClone.transform.parent = hit.transform;
                        hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(dir.normalized * 10f, hit.point);
                    }
                    Destroy(metalHitClone, 1.0f);
                }
                if (hit.collider.gameObject.tag == "Enemy")
                {
                    // Enemies already carrying DestroyAI are skipped; adding it at health 0 or
                    // less marks the kill, so later pellets of the same shot do nothing to that
                    // enemy.
                    if (!hit.collider.GetComponent<DestroyAI>())
                    {
                        hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<bool>("getDamage", true);
                        int health = hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<int>("aiHealth");
                        // A hit more than 1.7 above the enemy's feet counts as a headshot for
                        // triple damage, 18 instead of 6.
                        if (hit.point.y - hit.transform.position.y > 1.7f)
                        {
                            health -= damage * 3;
                        }
                        else
                        {
                            health -= damage;
                        }
                        hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<int>("aiHealth", health);
                        if (health <= 0)
                        {

                                hit.collider.gameObject.AddComponent<DestroyAI>();
                        }

                        Debug.Log(hit.point.y);
                    }
                }
                // Metal objects also passed the non-Enemy branch above, so they get the hit effect
                // and 50 damage per pellet, up to 750 if all 15 hit.
                if (hit.collider.gameObject.tag == "Metal")
                {
                    hit.collider.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(50);
                }
            }
            i++;
        }
    }

    bool reloading;



    /// <summary>
    /// Loads one shell once the timer reaches fireSpeed / 1.1, about 0.98 s with 1.08, then resets
    /// the timer, so shells go in roughly once a second though the coroutine calls this every 0.05
    /// s.
    /// </summary>
    void Reload()
    {
        reloading = true;
        muzzleFlash.GetComponent<Renderer>().enabled = false;

        if (_fireSpeed >= fireSpeed / 1.1f)
        {
            // With the reserve empty or the chamber full, the reload ends and reloading clears.
            if ((bullets != 0) && (_bullets != bulletsClip))
            {
                bullets -= 1;
                _bullets += 1;
                _fireSpeed = 0.0f;
                animObject.GetComponent<Animation>().CrossFade("Reload");
                GetComponent<AudioSource>().clip = soundReload;
                GetComponent<AudioSource>().Play();
                AmmoReload();
            }
            else
            {
                StopCoroutine("StartReload");
                reloading = false;
            }
        }
    }

    IEnumerator StartReload()
    {

        // The loop ends on its own only when the magazine is full and the reserve is empty;
        // otherwise Reload's else branch stops the coroutine.
        while ((_bullets < bulletsClip) || (bullets != 0))
        {
            Reload();
            yield return new WaitForSeconds(0.05f);
        }
        reloading = false;
    }

    public void AmmoReload()
    {
        // Passes magazine count first, then reserve.
        FindObjectOfType<GameMenu>().SetAmmo(_bullets, bullets);
    }
    void OnDisable()
    {
        if (gameObject.name == "Shotgun")
        {
            // GameMenu is null-checked before each use here.
            if (FindObjectOfType<GameMenu>())
            {
                FindObjectOfType<GameMenu>().HideShotgunImage();
            }
        }
        if (FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HideAmmo();
        }
    }
}
