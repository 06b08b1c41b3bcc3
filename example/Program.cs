// The engine's part for one level: builds it as its scene file would hold it, runs its frames on
// the stand-in engine and prints what the player would see.
using System;
using System.Collections.Generic;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    // A scene object, held inactive while its fields are set, as a scene load does.
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.SetActive(parent != null);
        if (parent)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A weapon model that animates itself, with its muzzle flash as the first child.
    static GameObject Weapon(string name, GameObject parent)
    {
        GameObject w = Make(name, parent);
        w.AddComponent<AudioSource>();
        w.AddComponent<Animation>();
        Make("MuzzleFlash", w).AddComponent<MeshRenderer>();
        return w;
    }

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
            Engine.RunFrame(0.02f);
    }

    static void Main()
    {
        Application.loadedLevel = 1;
        Application.loadedLevelName = "Level_1";

        GameObject hud = Make("GameMenu");
        GameMenu menu = hud.AddComponent<GameMenu>();
        menu.ammoText = Make("AmmoText", hud);
        menu.ammoText.AddComponent<Text>();
        menu.pistoletImage = Make("PistoletImage", hud);
        menu.avtomatImage = Make("AvtomatImage", hud);
        menu.shotgunImage = Make("ShotgunImage", hud);

        GameObject player = Make("Player");
        player.tag = "Player";
        BoxCollider body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(1, 2, 1);
        player.AddComponent<AudioSource>();
        WeaponChange change = player.AddComponent<WeaponChange>();
        player.AddComponent<FPSController>();
        player.AddComponent<PlayerHealth>();
        Make("PlayerS", player);
        GameObject camera = Make("Camera", player, 0, 1.6f, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject weapons = Make("PlayerWeapons", camera);
        weapons.AddComponent<WeaponSmouth1>();
        weapons.AddComponent<WeaponSmouthChange>();
        GameObject metalHit = Engine.Prefab(new GameObject("MetalHit"));
        GameObject pistol = Weapon("Pistolet", weapons);
        WeaponController pistolGun = pistol.AddComponent<WeaponController>();
        pistolGun.animObject = pistol;
        pistolGun.muzzleFlash = pistol.transform.GetChild(0).gameObject;
        pistolGun.metalHit = metalHit;
        pistolGun.bulletsClip = 12;
        pistolGun._bullets = 12;
        pistolGun.bullets = 36;
        GameObject kalash = Weapon("Kalash", weapons);
        WeaponController kalashGun = kalash.AddComponent<WeaponController>();
        kalashGun.animObject = kalash;
        kalashGun.muzzleFlash = kalash.transform.GetChild(0).gameObject;
        kalashGun.metalHit = metalHit;
        kalashGun.automat = true;
        kalash.SetActive(false);
        GameObject shotgun = Weapon("Shotgun", weapons);
        ShotgunController1 shotgunGun = shotgun.AddComponent<ShotgunController1>();
        shotgunGun.animObject = shotgun;
        shotgunGun.muzzleFlash = shotgun.transform.GetChild(0).gameObject;
        shotgunGun.metalHit = metalHit;
        shotgun.SetActive(false);
        change.AllWeaponList = new List<GameObject> { pistol, kalash, shotgun };
        change.weaponList = new List<GameObject> { pistol };

        GameObject portal = Make("LevelPortal", null, 0, 0, 40);
        portal.AddComponent<LevelPortal>();
        GameObject pickup = Make("KalashPickup", null, 3, 0, 5);
        pickup.AddComponent<AudioSource>();
        pickup.AddComponent<WeaponPickup>().weaponName = 1;
        GameObject enemy = Make("Enemy", null, 0, 0, 10);
        enemy.tag = "Enemy";
        BoxCollider enemyBody = enemy.AddComponent<BoxCollider>();
        enemyBody.center = new Vector3(0, 1, 0);
        enemyBody.size = new Vector3(1, 2, 1);
        AIRig rig = Make("AI", enemy).AddComponent<AIRig>();
        rig.AI.WorkingMemory.SetItem<int>("aiHealth", 100);

        foreach (GameObject go in new[] { hud, player, portal, pickup, enemy })
            go.SetActive(true);
        Run(1);
        Console.WriteLine("Level_1 loaded. HUD ammo: " + menu.ammoText.GetComponent<Text>().text);

        ETCInput.Press("AttackButton");
        Run(0.02f);
        ETCInput.Release("AttackButton");
        Console.WriteLine("Pistol fired at the enemy. HUD ammo: " + menu.ammoText.GetComponent<Text>().text
            + ", enemy aiHealth: " + rig.AI.WorkingMemory.GetItem<int>("aiHealth"));

        pickup.SendMessage("OnTriggerEnter", body);
        Run(1);
        Console.WriteLine("Walked into the Kalash pickup. Owned weapons: "
            + string.Join(", ", change.weaponList.ConvertAll(w => w.name)) + ", HUD ammo: " + menu.ammoText.GetComponent<Text>().text);

        portal.SendMessage("OnTriggerEnter", body);
        Console.WriteLine("Walked into the portal. Saved level " + PlayerPrefs.GetInt("level")
            + ", pistolet " + PlayerPrefs.GetInt("pistolet") + ", avtomat " + PlayerPrefs.GetInt("avtomat")
            + ", cWeapon " + PlayerPrefs.GetInt("cWeapon") + "; scene asked: " + Engine.sceneAsked);
    }
}
