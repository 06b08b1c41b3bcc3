/*
 * Checks the world around the player through the SceneTest scene: health and death, key-locked
 * doors, a switch powered by a generator, entering and leaving a car, car collisions, enemy
 * spawning, AI helpers, timed removal, particle hotkeys and movement. Most tests build a Level
 * with no weapon and add the scripts under test with Add or Make. They trigger those scripts by
 * sending OnTriggerEnter, OnTriggerExit or collision messages directly, then read state after a
 * set number of 0.02 s frames. Car builds one car rig into the sit and car fields, which CarButton
 * and Entity then use, so Car must run first.
 */
using RAIN.Core;
using RAIN.Entities;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void Job13_PlayerHealth()
    {
        // Level with no weapons owned.
        Level();
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        health.damageTexture = new Texture { name = "Damage" };
        health.dieSound = new AudioClip();
        Run(0.02f);
        health.ApplyDamage(40);
        Run(0.02f);
        // 40 damage out of 100 leaves the damage texture drawn at alpha 0.4.
        Assert.Equal(0.4f, GUI.screen.Find(d => d.image == health.damageTexture).color.a, 3);
        health.ApplyDamage(100);
        Run(0.02f);
        // A further 100 kills the player; the die clip is the last one the player's AudioSource
        // played.
        Assert.Equal(health.dieSound, player.GetComponent<AudioSource>().played[^1]);
        Run(1.4f);
        Assert.False(menu.gameOverPanel.activeSelf);
        Run(0.2f);
        // The game over panel is still hidden after 1.4 s and shown by 1.6 s, and time is stopped
        // at timeScale 0.
        Assert.True(menu.gameOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerHealth_RegeneratesOnly5SecondsAfterAHit()
    {
        Level();
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        Run(0.02f);
        health.ApplyDamage(40);
        Run(4.9f);
        // 40 damage leaves 60, which stays unchanged for 4.9 s.
        Assert.Equal(60, health.currentHealth);
        Run(1.2f);
        // 1.2 s later, past the 5 s mark, regeneration has added 2 to 4 points.
        Assert.InRange(health.currentHealth, 62, 64);
    }

    [Fact]
    public void Job14_KeyAndDoor()
    {
        Level();
        DoorScript door = Add<DoorScript>("Door");
        // d1 is the door's leaf, which has its own DoorAnimation; key.door links the key to the
        // door object.
        door.d1 = Make("Leaf", door.gameObject);
        DoorAnimation leaf = door.d1.AddComponent<DoorAnimation>();
        KeyScript key = Add<KeyScript>("Key");
        key.door = door.gameObject;
        Activate(door, key);
        Touch(door, "OnTriggerEnter", body);
        Assert.True(menu.kImage.activeSelf);
        // Without the key the door only shows the kImage hint and the leaf stays still.
        Assert.False(leaf.doorAnim);
        Touch(door, "OnTriggerExit", body);
        // Leaving the trigger hides the hint.
        Assert.False(menu.kImage.activeSelf);

        Touch(key, "OnTriggerEnter", body);
        Assert.True(menu.keyImage.activeSelf);
        Touch(door, "OnTriggerEnter", body);
        Run(0.5f);
        // With the key, the door opens: within 0.5 s the DoorScript component is destroyed, while
        // its object and the leaf remain.
        Assert.False(door);
        // The leaf has swung so that its forward direction has an x of 0.766.
        Assert.Equal(0.766f, door.d1.transform.TransformDirection(0, 0, 1).x, 2);
        Run(0.6f);
        // By 1.1 s the leaf's DoorAnimation is gone, and the leaf then stays where it opened.
        Assert.False(leaf);
        Vector3 open = door.d1.transform.position;
        Run(0.5f);
        Assert.Equal(open, door.d1.transform.position);
        // The key has been removed as well.
        Assert.False(key);
    }

    [Fact]
    public void Job15_GeneratorAndSwitch()
    {
        Level();
        SwitchScript button = Add<SwitchScript>("Switch");
        // The switch starts unpowered; ruchka is the handle it animates.
        button.generator = false;
        button.ruchka = Make("Handle", button.gameObject).transform;
        DoorAnimation handle = button.ruchka.gameObject.AddComponent<DoorAnimation>();
        Material lamp = new Material();
        // The switch and the generator each get one material, so a shader change can be checked.
        button.gameObject.AddComponent<MeshRenderer>().materials = new[] { lamp };
        DoorScript door = Add<DoorScript>("Door");
        door.d1 = Make("Leaf", door.gameObject);
        door.d1.AddComponent<DoorAnimation>();
        button.door = door.gameObject;
        GeneratorScript generator = Add<GeneratorScript>("Generator");
        generator.switchObject = button.gameObject;
        Material light = new Material();
        generator.gameObject.AddComponent<MeshRenderer>().materials = new[] { light };
        Activate(button, door, generator);
        Run(0.02f);

        Touch(button, "OnTriggerEnter", body);
        Assert.True(menu.kImage.activeSelf);
        // Unpowered, the switch shows the hint but leaves the handle still.
        Assert.False(handle.doorAnim);
        Touch(generator, "OnTriggerEnter", body);
        Assert.True(button.generator);
        // Touching the generator sets the switch's generator flag and gives the generator's own
        // material the Mobile/Diffuse shader.
        Assert.Equal("Mobile/Diffuse", light.shader.name);
        Touch(button, "OnTriggerEnter", body);
        Assert.True(handle.doorAnim);
        Assert.Equal("Mobile/Diffuse", lamp.shader.name);
        // Touched again, the powered switch moves the handle, changes the lamp's shader and starts
        // the linked door's leaf.
        Assert.True(door.d1.GetComponent<DoorAnimation>().doorAnim);
    }

    /// <summary>
    /// Set by Car and read by CarButton, Entity and the car tests.
    /// </summary>
    SitInCar sit;
    GameObject car;

    // A parked car with its trigger, camera, focus particles and two AI entities, and the player.
    void Car()
    {
        Level();
        // The car stands at x 10 with its AudioSource muted and both AI entities deactivated, so
        // the tests can see entering unmute and activate them.
        car = Make("Car", null, 10);
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>().mute = true;
        car.AddComponent<CarController>();
        car.AddComponent<CarUserControl>();
        car.AddComponent<CarHealth>();
        car.AddComponent<CarAudiosourceDetect>();
        sit = Make("Trigger", car).AddComponent<SitInCar>();
        sit.gameObject.AddComponent<BoxCollider>();
        sit.carCamera = Make("CarCamera", car);
        sit.carCamera.SetActive(false);
        sit.focusParticles = Make("Focus", car);
        sit.focusParticles.AddComponent<ParticleSystem>().Play();
        sit.carEntity = Make("Entities", car);
        for (int i = 0; i < 2; i++)
            Make("Entity", sit.carEntity).AddComponent<EntityRig>().Entity.DeactivateEntity();
        Activate(car.transform);
        Run(0.02f);
        // One frame runs before the player's collider enters the trigger.
        Touch(sit, "OnTriggerEnter", body);
    }

    void CarButton(float wait)
    {
        ETCInput.Release("CarButton");
        // Calls the menu's handler directly after releasing CarButton in ETCInput; wait is how
        // long to run afterwards.
        menu.CarButton();
        Run(wait);
    }

    bool Entity(int i)
    {
        // Whether the i-th AI entity under carEntity is active.
        return sit.carEntity.transform.GetChild(i).GetComponent<EntityRig>().Entity.IsActive;
    }

    [Fact]
    public void Job16_Car()
    {
        Car();
        Assert.True(menu.sitInCarButton.activeSelf);
        CarButton(0.22f);
        Assert.False(car.GetComponent<CarAudiosourceDetect>());
        Assert.False(player.activeSelf);
        Assert.True(sit.carCamera.activeSelf);
        Assert.True(menu.carButtons[0].activeSelf);
        Assert.False(menu.playerButtons[0].activeSelf);
        Assert.True(Entity(0) && Entity(1));
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        Assert.True(car.GetComponent<CarUserControl>().enabled);
        Assert.False(car.GetComponent<AudioSource>().mute);
        // Entering destroys CarAudiosourceDetect, hides the player and the player HUD, and shows
        // the car camera and car HUD. It also activates both entities, clears the constraints,
        // enables driving, unmutes the audio and moves PlayerS under the trigger.
        Assert.Equal(sit.transform, GameObject.Find("PlayerS").transform.parent);

        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 8);
        CarButton(0.52f);
        Assert.True(player.activeSelf);
        Assert.Equal(new Vector3(6, 1, 1), player.transform.position);
        Assert.Equal(0, car.GetComponent<Rigidbody>().velocity.magnitude);
        Assert.False(sit.carCamera.activeSelf || Entity(0) || Entity(1));
        Assert.Equal(RigidbodyConstraints.FreezePosition, car.GetComponent<Rigidbody>().constraints);
        Assert.False(car.GetComponent<CarController>().enabled);
        Assert.True(menu.playerButtons[0].activeSelf);
        // Leaving at speed 8 puts the player at (6, 1, 1), 4 to the side of the car at x 10 and 1
        // up. The car is stopped and frozen in place with its controller off, the entities and car
        // camera are off again, and the focus particles are playing.
        Assert.True(sit.focusParticles.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void Car_WreckThrowsThePlayerOutAndCannotBeEntered()
    {
        Car();
        CarButton(0.22f);
        // 100 damage wrecks the car while the player is inside.
        car.GetComponent<CarHealth>().ApplyDamage(100);
        Run(0.52f);
        Assert.True(player.activeSelf);
        Assert.False(sit.focusParticles.GetComponent<ParticleSystem>().isPlaying);
        CarButton(0.3f);
        // Within 0.52 s the player is out and the focus particles stop, and a later CarButton
        // leaves the player on foot.
        Assert.True(player.activeSelf);
    }

    [Fact]
    public void Job17_CarCollisions()
    {
        Car();
        CarColliderHit hit = car.AddComponent<CarColliderHit>();
        hit.carHit = new AudioClip();
        GameObject enemy = Enemy(20);
        Rigidbody rb = car.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(5, 0, 0);
        for (int i = 0; i < 50; i++)
        {
            Engine.RunFrame(0.02f);
            car.SendMessage("OnCollisionStay", new Collision(enemy.GetComponent<BoxCollider>()));
            // The car rubs the enemy every frame for 50 frames, 25 at speed 5 and then 25 at speed
            // 6.
            rb.velocity = new Vector3(i < 25 ? 5 : 6, 0, 0);
        }
        // The enemy's health ends at 25.
        Assert.Equal(25, Health(enemy));
        rb.velocity = new Vector3(0, 0, 7);
        GameObject wall = Make("Wall");
        car.SendMessage("OnCollisionEnter", new Collision(wall.AddComponent<BoxCollider>()));
        // A wall hit at speed 7 costs the car nothing.
        Assert.Equal(100, car.GetComponent<CarHealth>().currentHealth);
        rb.velocity = new Vector3(0, 0, 8);
        car.SendMessage("OnCollisionEnter", new Collision(wall.GetComponent<BoxCollider>()));
        Assert.Equal(92, car.GetComponent<CarHealth>().currentHealth);
        // At speed 8 the hit costs 8, 100 to 92, and plays carHit.
        Assert.Equal(hit.carHit, car.GetComponent<AudioSource>().played[^1]);

        GameObject barrel = Make("Barrel");
        barrel.tag = "Metal";
        barrel.AddComponent<ExplosiveObject>();
        rb.velocity = new Vector3(0, 0, 11);
        car.SendMessage("OnCollisionEnter", new Collision(barrel.AddComponent<BoxCollider>()));
        // An explosive barrel tagged Metal, hit at 11, takes 100 from the car: 92 to -8, with no
        // floor at zero.
        Assert.Equal(-8, car.GetComponent<CarHealth>().currentHealth);
        Run(0.02f);
        // The barrel is destroyed by the next frame.
        Assert.False(barrel);
    }

    [Fact]
    public void Job18_EnemySpawn()
    {
        Level();
        GameObject marker = Make("Spawn", null, 0, 0, 60);
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<SpawnEnemy>().enemyPrefab = Engine.Prefab(new GameObject("Zombie"));
        Activate(marker.transform);
        Run(0.1f);
        Assert.False(marker.GetComponent<MeshRenderer>().enabled);
        // The marker hides its renderer and spawns nothing while the player is 60 away.
        Assert.Null(GameObject.Find("Zombie(Clone)"));
        player.transform.position = new Vector3(0, 0, 11);
        Run(0.04f);
        // With the player at z 11, 49 away, two frames later a Zombie clone stands at the marker.
        Assert.Equal(new Vector3(0, 0, 60), GameObject.Find("Zombie(Clone)").transform.position);
        Assert.False(marker);
    }

    [Fact]
    public void Job19_EnemyHelpers()
    {
        // No Level here, only the enemy, with zSpeed 3 in its AI memory.
        GameObject enemy = Enemy(5);
        AudioSource voice = enemy.AddComponent<AudioSource>();
        AISounds sounds = enemy.AddComponent<AISounds>();
        AudioClip[] clips = { sounds.moveSound = new AudioClip(), sounds.damageSound = new AudioClip(), sounds.attackSound = new AudioClip(), sounds.dieSound = new AudioClip() };
        AIActions actions = enemy.AddComponent<AIActions>();
        WorkingMemory memory = enemy.GetComponentInChildren<AIRig>().AI.WorkingMemory;
        memory.SetItem<float>("zSpeed", 3);
        Run(0.02f);
        // After one frame the enemy's voice is looping.
        Assert.True(voice.loop);
        sounds.DamageSound();
        sounds.AttackSound();
        actions.WaitAfterAttack();
        // WaitAfterAttack sets zSpeed to 0.
        Assert.Equal(0, memory.GetItem<float>("zSpeed"));
        Run(0.5f);
        actions.WaitAfterAttack();
        Run(0.52f);
        // Even with a second call at 0.5 s, zSpeed is back at 3 about 1.02 s after the first call.
        Assert.Equal(3, memory.GetItem<float>("zSpeed"));

        enemy.AddComponent<DestroyAI>();
        Run(0.02f);
        // Adding DestroyAI plays the die sound, which completes the order of move, damage, attack
        // and die.
        Assert.Equal(clips, voice.played);
        Run(2);
        // The enemy is destroyed within 2 s.
        Assert.False(enemy);
    }

    [Fact]
    public void Job20_TimedRemoval()
    {
        DTimer timer = Add<DTimer>("Shell");
        timer.timer = 0.5f;
        Activate(timer);
        // With timer at 0.5 the object is still there after 24 frames (0.48 s).
        Run(0.48f);
        Assert.True(timer);
        Run(0.04f);
        // Its object is destroyed after 26 frames (0.52 s).
        Assert.False(timer.gameObject);
    }

    [Fact]
    public void Job21_ParticleKeys()
    {
        particle_Trigger keys = Add<particle_Trigger>("Particles");
        keys.warning_particles = Make("Warning", keys.gameObject).AddComponent<ParticleSystem>();
        keys.focus_particles = Make("Focus", keys.gameObject).AddComponent<ParticleSystem>();
        Activate(keys);
        Input.PressKey(KeyCode.Alpha1);
        Run(0.02f);
        // Key 1 starts only the warning particles.
        Assert.True(keys.warning_particles.isPlaying);
        Assert.False(keys.focus_particles.isPlaying);
        Input.PressKey(KeyCode.Alpha2);
        Run(0.02f);
        Assert.True(keys.focus_particles.isPlaying);
        // Key 2 starts the focus particles, and the third GUI item drawn is the key 2 label.
        Assert.Equal("Key 2 - Focus particles", GUI.screen[2].text);
    }

    [Fact]
    public void Job23_PlayerMovement()
    {
        // The value is saved before Level builds the player.
        PlayerPrefs.SetFloat("C", 90);
        Level();
        menu.BoostButton();
        ETCInput.SetAxis("Vertical", 1);
        Run(1);
        ETCInput.SetAxis("Vertical", 0);
        // With boost on, one second of full Vertical moves the player 15 forward.
        Assert.Equal(15, player.transform.position.z, 3);
        ETCInput.SetAxis("Mouse X", 1);
        Run(1);
        ETCInput.SetAxis("Mouse X", 0);
        // One second of Mouse X at 1 turns the player until forward points along +x, a 90 degree
        // turn.
        Assert.Equal(1, player.transform.TransformDirection(0, 0, 1).x, 3);
    }
}
