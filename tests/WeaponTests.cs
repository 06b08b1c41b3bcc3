/*
 * Drives the player's weapons through the SceneTest scene. Each test builds a level with chosen
 * weapons owned, places targets, runs timed frames and taps on-screen buttons through ETCInput. It
 * then reads the HUD's clip / reserve text, enemy AI health, camera field of view and whether
 * objects still exist. Most shots come after a Run of a few tenths of a second following the level
 * or a switch, and results are read right after a one-frame Press, so the timing between actions
 * is part of what each test pins down.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
    [Fact]
    public void Job07_PistolAndRifle()
    {
        // Pistol and rifle are owned, with the pistol in hand; the enemy 5 ahead is 2 tall, so the
        // camera at height 1 looks into its body.
        Level(0, 1);
        GameObject enemy = Enemy(5);
        // Run(0.2f) rounds to 10 frames of 0.02 s before the trigger goes down.
        Run(0.2f);
        ETCInput.Press("AttackButton");
        Run(0.3f);
        ETCInput.Release("AttackButton");
        // Holding the pistol's trigger for 15 frames spends one round, 30 to 29, and hits once:
        // 100 to 80, 20 per body hit.
        Assert.Equal("29 / 65", Ammo());
        Assert.Equal(80, Health(enemy));

        // The rifle fires as long as the button is held.
        change.SetWeapon(1);
        // The rifle has the same controller type and starts at the same 30, so 28 means two rounds
        // and two hits of 20: 80 to 40.
        kalash.GetComponent<WeaponController>().automat = true;
        Run(0.2f);
        ETCInput.Press("AttackButton");
        Run(0.3f);
        ETCInput.Release("AttackButton");
        Assert.Equal("28 / 65", Ammo());
        Assert.Equal(40, Health(enemy));

        // Each tap toggles zoom: 40 while zoomed, 55 when zoomed out.
        Press("ZoomButton");
        Assert.Equal(40, Camera.main.fieldOfView);
        Press("ZoomButton");
        Assert.Equal(55, Camera.main.fieldOfView);
    }

    [Fact]
    public void Weapon_HeadshotAndKill()
    {
        Level(0);
        // Lifting the player to y 1 puts the camera, 1 above it, at height 2.
        player.transform.position = new Vector3(0, 1, 0);
        // At 4 tall this enemy is hit 2 above its feet, and the shot takes 60: 100 to 40.
        GameObject enemy = Enemy(5, 4);
        Run(0.2f);
        Press("AttackButton");
        Assert.Equal(40, Health(enemy));
        Run(0.2f);
        Press("AttackButton");
        // The second headshot adds a DestroyAI component; the object itself lasts until about 2 s
        // later.
        Assert.True(enemy.GetComponent<DestroyAI>());
        Run(2.1f);
        // Assert.False on a GameObject uses Unity's destroyed-object comparison, so it passes once
        // the enemy is destroyed.
        Assert.False(enemy);

        // On an upper floor the same height hits the body.
        GameObject upstairs = Enemy(5);
        // Raised to y 1, the same world height 2 is only 1 above this enemy's feet, as in Job07,
        // and counts as a body hit of 20.
        upstairs.transform.position = new Vector3(0, 1, 5);
        Run(0.2f);
        Press("AttackButton");
        Assert.Equal(80, Health(upstairs));
    }

    [Fact]
    public void Weapon_ReloadAndEmptyClick()
    {
        Level(0);
        WeaponController gun = pistol.GetComponent<WeaponController>();
        gun.soundEmpty = new AudioClip();
        Run(0.2f);
        // _bullets is the clip and bullets the reserve, shown as clip / reserve; reloading with 10
        // in the clip moves 20 of the 65 reserve: 30 / 45.
        gun._bullets = 10;
        Press("ReloadButton");
        Assert.Equal("30 / 45", Ammo());
        gun._bullets = 10;
        gun.bullets = 5;
        Press("ReloadButton");
        // With only 5 in reserve the reload takes all of it: 10 + 5 = 15, reserve 0.
        Assert.Equal("15 / 0", Ammo());
        // With the clip empty, fire reloads from what is left.
        gun._bullets = 0;
        gun.bullets = 12;
        Run(0.6f);
        Press("AttackButton");
        // The press that finds the clip empty reloads instead of firing, so all 12 land in the
        // clip and none is spent.
        Assert.Equal("12 / 0", Ammo());
        gun._bullets = 0;
        gun.bullets = 0;
        Run(0.6f);
        Press("AttackButton");
        // played[^1] is the last clip the pistol's AudioSource played; with clip and reserve both
        // at 0 that is soundEmpty.
        Assert.Equal(gun.soundEmpty, pistol.GetComponent<AudioSource>().played[^1]);
    }

    [Fact]
    public void Weapon_HitEffectOnABody()
    {
        Level(0);
        GameObject crate = Make("Crate", null, 0, 0, 5);
        // The collider is raised to height 1 to meet the camera's line; its size 1 puts the near
        // face at z 4.5.
        crate.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        Rigidbody rb = crate.AddComponent<Rigidbody>();
        Activate(crate.transform);
        Run(0.2f);
        Press("AttackButton");
        // The hit effect is cloned from the MetalHit prefab and parented to the crate at the near
        // face, while the shot pushes the crate forward along z.
        Transform spark = crate.transform.GetChild(0);
        Assert.Equal("MetalHit(Clone)", spark.name);
        Assert.Equal(4.5f, spark.position.z, 2);
        Assert.True(rb.velocity.z > 0);
        Run(1);
        // Within 1 s (50 frames) the spark is destroyed.
        Assert.False(spark);
    }

    [Fact]
    public void Job08_Shotgun()
    {
        Level(2);
        GameObject enemy = Enemy(3);
        Run(1.1f);
        Press("AttackButton");
        Assert.Equal("7 / 16", Ammo());
        // All six pellets hit the enemy 3 ahead at 15 each: 100 - 90 = 10, and one shell leaves
        // the clip, 8 to 7, with 16 kept in reserve.
        Assert.Equal(100 - 15 * 6, Health(enemy));
        Press("ZoomButton");
        Assert.Equal(40, Camera.main.fieldOfView);

        // One press loads shell after shell until the clip is full.
        shotgun.GetComponent<ShotgunController1>()._bullets = 5;
        Run(1.1f);
        // With the clip set to 5, the press loads one shell: 6 / 15.
        Press("ReloadButton");
        Assert.Equal("6 / 15", Ammo());
        Run(2.5f);
        // Two more shells load over the next 2.5 s: 8 / 13; with the clip full at 8, nothing loads
        // in the following 1.5 s.
        Assert.Equal("8 / 13", Ammo());
        Run(1.5f);
        Assert.Equal("8 / 13", Ammo());

        // Pellets at the body's height of an enemy upstairs are no headshots.
        player.transform.position = new Vector3(0, 2, 0);
        GameObject upstairs = Enemy(3);
        // The camera at height 3 is 1 above this enemy's feet at y 2, the same body height as in
        // Job07, so each pellet does 15 and leaves 10.
        upstairs.transform.position = new Vector3(0, 2, 3);
        Press("AttackButton");
        Assert.Equal(100 - 15 * 6, Health(upstairs));
    }

    [Fact]
    public void Shotgun_AShotCutsTheReloadShort()
    {
        Level(2);
        shotgun.GetComponent<ShotgunController1>()._bullets = 5;
        Run(1.1f);
        // The press loads one shell, 5 to 6 with 15 in reserve.
        Press("ReloadButton");
        // Frames as long as a slow phone's, so the cooldown passes between two shells.
        for (int i = 0; i < 3; i++)
            Engine.RunFrame(0.3f);
        ETCInput.Press("AttackButton");
        Engine.RunFrame(0.3f);
        ETCInput.Release("AttackButton");
        // The shot fired in the fourth long frame spends that shell, back to 5, and the reserve
        // stays at 15.
        Assert.Equal("5 / 15", Ammo());
        Run(3);
        // No shell loads in the next 3 s, so the shot ended the reload.
        Assert.Equal("5 / 15", Ammo());
    }

    [Fact]
    public void Job09_WeaponSwitching()
    {
        Level(0, 1, 2);
        Run(0.1f);
        // The field of view is set to the zoomed 40 so the switch can be seen resetting it to 55.
        Camera.main.fieldOfView = 40;
        Press("RightButton");
        Assert.Equal(1, change.currentWeapon);
        Assert.Equal(new[] { false, true, false }, change.weaponList.ConvertAll(w => w.activeSelf));
        Assert.True(menu.avtomatImage.activeSelf);
        Assert.False(menu.pistoletImage.activeSelf);
        Assert.Equal(55, Camera.main.fieldOfView);
        // Switching right from 0 selects 1, shows only the rifle, swaps the HUD icons and lowers
        // PlayerWeapons below 0 with the WeaponSmouth1 sway off.
        Assert.True(weapons.transform.localPosition.y < 0);
        Assert.False(weapons.GetComponent<WeaponSmouth1>().enabled);
        Run(0.5f);
        // Within 0.5 s the holder is back at 0 and the sway is on again.
        Assert.Equal(0, weapons.transform.localPosition.y);
        Assert.True(weapons.GetComponent<WeaponSmouth1>().enabled);

        // A change asked for while the weapon still rises lowers and raises it again.
        Press("RightButton");
        Run(0.12f);
        // This press comes 0.12 s into the rise; 0.5 s later the holder still ends at 0 with the
        // sway on.
        Press("RightButton");
        Run(0.5f);
        Assert.Equal(0, weapons.transform.localPosition.y);
        Assert.True(weapons.GetComponent<WeaponSmouth1>().enabled);

        change.SetWeapon(2);
        Assert.Equal(new[] { false, false, true }, change.weaponList.ConvertAll(w => w.activeSelf));
        change.weaponList.Add(Make("Bita", weapons));
        // Bita is made active under the holder; NewWeapon selects the last entry, index 3, and
        // hides the shotgun.
        change.NewWeapon();
        Assert.Equal(3, change.currentWeapon);
        Assert.True(change.weaponList[3].activeSelf);
        Assert.False(shotgun.activeSelf);
    }

    [Fact]
    public void WeaponSwitching_WrapsBothWays()
    {
        Level(0, 1, 2);
        // Left from index 0 wraps to the last, 2; right from 2 wraps back to 0 and shows the
        // pistol.
        Press("LeftButton");
        Assert.Equal(2, change.currentWeapon);
        Press("RightButton");
        Assert.Equal(0, change.currentWeapon);
        Assert.True(pistol.activeSelf);
    }

    [Fact]
    public void Job10_WeaponPickup()
    {
        Level(0);
        WeaponPickup pickup = Add<WeaponPickup>("Pickup");
        // weaponName indexes AllWeaponList, so 1 is the rifle.
        pickup.weaponName = 1;
        Activate(pickup);
        Touch(pickup, "OnTriggerEnter", body);
        Assert.Equal(new[] { pistol, kalash }, change.weaponList);
        Assert.Equal(1, change.currentWeapon);
        Assert.True(kalash.activeSelf);
        // Touching adds the rifle after the pistol and selects it, and the HUD shows a full clip
        // with an empty reserve.
        Assert.Equal("30 / 0", Ammo());
        // Run(0.72f) is 36 frames, by which time the pickup no longer exists.
        Run(0.72f);
        Assert.False(pickup);
    }

    [Fact]
    public void WeaponPickup_OwnedWeaponGetsAClipOfReserve()
    {
        Level(2, 0);
        WeaponPickup pickup = Add<WeaponPickup>("Pickup");
        pickup.weaponName = 2;
        Activate(pickup);
        Touch(pickup, "OnTriggerEnter", body);
        Touch(pickup, "OnTriggerEnter", body);
        Assert.Equal(2, change.weaponList.Count);
        // The shotgun's reserve starts at 16, as Job08's 7 / 16 shows, so 24 is one clip of 8
        // added once: the second touch adds nothing and the list stays at two.
        Assert.Equal("8 / 24", Ammo());
    }

    [Fact]
    public void Job11_AmmoPickup()
    {
        Level(0);
        AmmoPickup pickup = Add<AmmoPickup>("Ammo");
        pickup.weaponName = 2;
        Activate(pickup);
        Touch(pickup, "OnTriggerEnter", body);
        Touch(pickup, "OnTriggerEnter", body);
        // The ammo is for the shotgun, which is not owned here, yet its reserve still goes from 16
        // to 24, and the second touch again adds nothing.
        Assert.Equal(24, shotgun.GetComponent<ShotgunController1>().bullets);
        Run(0.22f);
        // The pickup is gone within 11 frames.
        Assert.False(pickup);
    }

    [Fact]
    public void Job12_WeaponMotion()
    {
        Level(0);
        WeaponSmouth sway = pistol.AddComponent<WeaponSmouth>();
        ETCInput.SetAxis("Mouse X", 3);
        ETCInput.SetAxis("Mouse Y", -10);
        Run(6);
        ETCInput.SetAxis("Mouse X", 0);
        ETCInput.SetAxis("Mouse Y", 0);
        Assert.Equal(-0.03f, pistol.transform.localPosition.x, 3);
        // With Mouse X at 3 and Mouse Y at -10 held for 6 s, the pistol settles at local x -0.03
        // and y 0.05.
        Assert.Equal(0.05f, pistol.transform.localPosition.y, 3);

        // Walking bobs the weapons down; zoom moves them to the zoom offset.
        ETCInput.SetAxis("Vertical", 1);
        Run(0.6f);
        ETCInput.SetAxis("Vertical", 0);
        // Walking forward for 0.6 s moves the PlayerWeapons holder below 0.
        Assert.True(weapons.transform.localPosition.y < -0.001f);
        weapons.GetComponent<WeaponSmouth1>().EnableZoom(true);
        Run(3);
        Assert.Equal(-0.07f, weapons.transform.localPosition.x, 3);
        // After EnableZoom(true), 3 s bring the holder to the zoom offset of -0.07, 0.02.
        Assert.Equal(0.02f, weapons.transform.localPosition.y, 3);
    }

    [Fact]
    public void Job22_ExplosiveObjects()
    {
        Level(0);
        GameObject barrel = Make("Barrel", null, 0, 0, 5);
        barrel.tag = "Metal";
        barrel.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        // The collider is raised into the camera's line, and ExplosiveObject holds the Explosion
        // prefab to clone.
        barrel.AddComponent<ExplosiveObject>().explosion = Engine.Prefab(new GameObject("Explosion"));
        Activate(barrel.transform);
        Run(0.2f);
        Press("AttackButton");
        Assert.False(barrel);
        // The shot destroys the barrel at once, and the explosion clone sits at the barrel's
        // origin (0, 0, 5), not at the hit point.
        Assert.Equal(new Vector3(0, 0, 5), GameObject.Find("Explosion(Clone)").transform.position);
    }
}
