/*
 * Drives a weapon that fires a 15-ray spread. Update advances a shot timer, toggles zoom, shows
 * the muzzle flash briefly, and turns fire and reload input into calls to Fire or Reload. Fire
 * spends one shell, hits whatever each ray reaches first, and writes reduced health into each hit
 * enemy's AI memory. Reload moves shells one at a time from the reserve into the magazine. Every
 * ammo change goes to the GameMenu through AmmoReload, and activating or disabling the object
 * shows or hides the weapon's HUD.
 */
using UnityEngine;

public class ShotgunController : MonoBehaviour {

    /// <summary>
    /// Magazine capacity. _bullets is the loaded count and bullets the reserve, and only when both
    /// are zero does fire give the empty click.
    /// </summary>
    public int bulletsClip = 8;
    public int bullets = 16;
    public int _bullets = 8;

    public float fireSpeed = 1.08f;
    /// <summary>
    /// Seconds since the last shot or loaded shell. Fire and Reload reset it to 0, and Update
    /// counts it up to fireSpeed, which gates the next shot.
    /// </summary>
    private float _fireSpeed;

    public GameObject animObject;
    public GameObject muzzleFlash;
    public GameObject metalHit;

    public AudioClip soundFire;
    public AudioClip soundReload;
    public AudioClip soundEmpty;

    /// <summary>
    /// Per-pellet damage, so one shot whose 15 pellets all land on an enemy's body removes up to 90
    /// health, and headshots remove up to 270.
    /// </summary>
    private int damage = 6;
    private float xRange;
    private float yRange;

    /// <summary>
    /// Negative while the flash shows. Fire sets it to -0.1 and Update counts it back up, giving
    /// about 0.1 s of flash.
    /// </summary>
    private float muzzleFlashTime;

    private bool _zoom;
    private RaycastHit hit;

    void OnEnable()
    {
        MyStart();
    }

    /// <summary>
    /// Shows the HUD image only when the object is named exactly "Shotgun", then shows the ammo
    /// panel and pushes the counts. OnEnable calls it on every activation.
    /// </summary>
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
        // Keeps the loaded count within capacity: _bullets 10 with bulletsClip 8 becomes 8.
        if (_bullets > bulletsClip)
        {
            _bullets = bulletsClip;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //set up weapon's fire speed
        if (_fireSpeed < fireSpeed)
        {
            _fireSpeed += Time.deltaTime;
        }

        //start or cease zoom by press button
        if (ETCInput.GetButtonDown("ZoomButton"))
        {
            // Zoom narrows the main camera to 40 degrees and moves the weapon model through the
            // WeaponSmouth1 on PlayerWeapons. Pressing again restores 55.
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

        //weapon flash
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
        if (ETCInput.GetButtonDown("AttackButton") && _fireSpeed >= fireSpeed)
        {
            // With shells loaded it fires. With an empty magazine but reserve left, it loads a
            // shell instead. With nothing left it only clicks.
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

        //reload by pressing button
        if (ETCInput.GetButton("ReloadButton"))
        {
            // GetButton is true every frame the button is held, so holding it keeps loading shells
            // as fast as Reload's timer check allows.
            Reload();
        }

    }

    //function wich do raycast processin and if we see that ray was touch 'enemy' tag we do some damage
    private void Fire()
    {
        // The next shot now waits the full fireSpeed, 1.08 s by default.
        _fireSpeed = 0;
        // Stopping first makes the cross-fade restart the Fire clip from its beginning even if it
        // is still playing.
        animObject.GetComponent<Animation>().Stop("Fire");
        animObject.GetComponent<Animation>().CrossFade("Fire", 0.5f);
        muzzleFlashTime = -0.1f;
        muzzleFlash.transform.Rotate(0, 0, 150);
        _bullets--;
        AmmoReload();

        GetComponent<AudioSource>().clip = soundFire;
        GetComponent<AudioSource>().Play();

        // Each pellet gets its own offset of up to 0.12 on camera-local x and y against a forward
        // of 1, which is about 6.8 degrees per axis.
        for (int i = 0; i < 15; i++)
        {
            xRange = Random.Range(-0.12f, 0.12f);
            yRange = Random.Range(-0.12f, 0.12f);
            Vector3 f = Camera.main.transform.TransformDirection(xRange, yRange, 1);


            // Each pellet reaches 50 units and affects only the first collider it meets.
            if (Physics.Raycast(Camera.main.transform.position, f, out hit, 50f))
            {
                if (hit.collider.gameObject.tag != "Enemy")
                {
                    var hitPointRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                    // The effect sits 0.001 off the surface along its normal, with its up axis
                    // turned to match the normal.
                    var SpawnedHit = (GameObject)Instantiate(metalHit, hit.point + hit.normal * 0.001F, hitPointRotation);

                    // On a rigidbody the effect is parented so it moves with the body, and the
                    // body is pushed with force 10 along the pellet direction.
                    if (hit.transform.GetComponent<Rigidbody>())
                    {
                        SpawnedHit.transform.parent = hit.transform;
                        hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(f.normalized * 10, hit.point);
                    }

                    Destroy(SpawnedHit, 1);

                }


                if (hit.collider.gameObject.tag == "Enemy")
                {
                    // DestroyAI is added below once health reaches 0, so pellets hitting an object
                    // that already has it change nothing.
                    if (!hit.collider.GetComponent<DestroyAI>())
                    {
                        //give damage to enemies
                        hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<bool>("getDamage", true);

                        // Health is read, reduced and written back per pellet, so the pellets of
                        // one shot stack: three body hits take 18.
                        int _health = hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<int>("aiHealth");

                        // Headshot is judged by height above the enemy's feet: above 1.7 a pellet
                        // does 18 instead of 6.
                        if (hit.point.y - hit.transform.position.y > 1.7f)
                        {
                            _health -= damage * 3;
                        }
                        else
                        {
                            _health -= damage;
                        }

                        hit.collider.gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<int>("aiHealth", _health);

                        if (_health <= 0)
                        {
                            hit.collider.gameObject.AddComponent<DestroyAI>();
                        }
                    }
                }
                // Metal-tagged objects aren't Enemy, so each pellet also spawns an effect there
                // and deals 50 damage, up to 750 per shot.
                if (hit.collider.gameObject.tag == "Metal")
                {
                    hit.collider.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(50);
                }

            }
        }

    }

    //reload funcion, reload all bullet count.
    //present animated reload. Also present in this animated reload interrupt.
    private void Reload()
    {
        muzzleFlash.GetComponent<Renderer>().enabled = false;
        // A shell loads only when the timer has reached fireSpeed / 1.1 (about 0.98 s), reserve
        // isn't zero and the magazine isn't full. For example, 3 loaded and 5 in reserve become 4
        // and 4.
        if (_fireSpeed >= fireSpeed / 1.1f && bullets != 0 && _bullets != bulletsClip)
        {
            bullets--;
            _bullets++;

            // This spaces out the loaded shells and also delays the next shot by the full
            // fireSpeed.
            _fireSpeed = 0;

            animObject.GetComponent<Animation>().CrossFade("Reload");

            GetComponent<AudioSource>().clip = soundReload;
            GetComponent<AudioSource>().Play();
            AmmoReload();
        }
    }

    //set new ammo count
    public void AmmoReload()
    {
        // Sends the loaded and reserve counts to the first GameMenu found.
        FindObjectOfType<GameMenu>().SetAmmo(_bullets, bullets);
    }

    void OnDisable()
    {
        // Each GameMenu call is guarded by a lookup, so disabling with no GameMenu in the scene
        // does nothing.
        if (gameObject.name == "Shotgun" && FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HideShotgunImage();
        }
        if (FindObjectOfType<GameMenu>())
        {
            FindObjectOfType<GameMenu>().HideAmmo();
        }
    }
}
