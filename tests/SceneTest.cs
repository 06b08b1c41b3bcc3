// Shared helper of the tests: plays the engine's part, building objects as a scene file would hold
// them on the stand-in engine and running frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene, time and PlayerPrefs are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected GameMenu menu;
    protected GameObject player;
    protected BoxCollider body;
    protected WeaponChange change;
    protected GameObject weapons, pistol, kalash, shotgun;

    // Each test starts from an empty scene, cleared PlayerPrefs and the engine's defaults.
    protected SceneTest()
    {
        Engine.Clear();
        Engine.sceneAsked = null;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.loadedLevel = 1;
        Application.loadedLevelName = "Level_1";
        Application.openedURL = null;
        Application.quitAsked = false;
    }

    // An object held inactive until Activate, as a scene load builds it.
    protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.SetActive(parent != null);
        if (parent)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    protected static T Add<T>(string name) where T : Component, new()
    {
        GameObject go = Make(name);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    protected static void Activate(params Component[] parts)
    {
        foreach (Component c in parts)
            c.gameObject.SetActive(true);
    }

    // Runs frames of 0.02 s; a scene load ends the run, the host then building the next scene.
    protected static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / 0.02f) && Object.FindObjectsOfType<Transform>().Length > 0; i++)
            Engine.RunFrame(0.02f);
    }

    // A tap on an on-screen button, one frame long.
    protected static void Press(string button)
    {
        ETCInput.Press(button);
        Engine.RunFrame(0.02f);
        ETCInput.Release(button);
    }

    protected static void Touch(Component target, string message, Collider other)
    {
        target.gameObject.SendMessage(message, other);
    }

    // Whether the last OnGUI pass drew the texture of that name over the whole screen.
    protected static bool Drawn(string image)
    {
        return GUI.screen.Exists(d => d.image && d.image.name == image && d.position.width == Screen.width && d.position.height == Screen.height);
    }

    protected static int[] Saved(params string[] keys)
    {
        return keys.Select(k => PlayerPrefs.GetInt(k)).ToArray();
    }

    protected string Ammo()
    {
        return menu.ammoText.GetComponent<Text>().text;
    }

    // The in-game HUD, every part that GameMenu shows and hides hidden at first.
    protected void Menu()
    {
        menu = Add<GameMenu>("GameMenu");
        foreach (FieldInfo f in typeof(GameMenu).GetFields())
        {
            if (f.FieldType == typeof(GameObject))
            {
                GameObject part = Make(f.Name, menu.gameObject);
                part.SetActive(false);
                f.SetValue(menu, part);
            }
        }
        menu.ammoText.AddComponent<Text>();
        menu.cameraSlider.AddComponent<Slider>();
        menu.volumeSlider.AddComponent<Slider>();
        menu.carButtons = new List<GameObject> { Make("CarGUI", menu.gameObject) };
        menu.playerButtons = new List<GameObject> { Make("PlayerGUI", menu.gameObject) };
        Activate(menu);
    }

    // The HUD and the player with the camera and the three weapons; owned lists the weapons it
    // holds, by index, the first of them in hand.
    protected void Level(params int[] owned)
    {
        Menu();
        player = Make("Player");
        player.tag = "Player";
        body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(1, 2, 1);
        player.AddComponent<AudioSource>();
        change = player.AddComponent<WeaponChange>();
        player.AddComponent<FPSController>();
        player.AddComponent<PlayerHealth>();
        Make("PlayerS", player);
        GameObject camera = Make("Camera", player, 0, 1, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        weapons = Make("PlayerWeapons", camera);
        weapons.AddComponent<WeaponSmouth1>();
        weapons.AddComponent<WeaponSmouthChange>();
        GameObject metalHit = Engine.Prefab(new GameObject("MetalHit"));
        pistol = Weapon<WeaponController>("Pistolet", metalHit);
        kalash = Weapon<WeaponController>("Kalash", metalHit);
        shotgun = Weapon<ShotgunController1>("Shotgun", metalHit);
        change.AllWeaponList = new List<GameObject> { pistol, kalash, shotgun };
        change.weaponList = new List<GameObject>();
        foreach (int i in owned)
            change.weaponList.Add(change.AllWeaponList[i]);
        foreach (GameObject w in change.AllWeaponList)
            w.SetActive(owned.Length > 0 && w == change.weaponList[0]);
        player.SetActive(true);
    }

    // A weapon model that animates itself and holds its muzzle flash.
    GameObject Weapon<T>(string name, GameObject metalHit) where T : MonoBehaviour, new()
    {
        GameObject w = Make(name, weapons);
        w.AddComponent<AudioSource>();
        w.AddComponent<Animation>();
        GameObject flash = Make("MuzzleFlash", w);
        flash.AddComponent<MeshRenderer>();
        dynamic c = w.AddComponent<T>();
        c.animObject = w;
        c.muzzleFlash = flash;
        c.metalHit = metalHit;
        return w;
    }

    // An enemy tagged "Enemy" standing z ahead of the player, its AI's health 100.
    protected static GameObject Enemy(float z, float height = 2)
    {
        GameObject enemy = Make("Enemy", null, 0, 0, z);
        enemy.tag = "Enemy";
        BoxCollider box = enemy.AddComponent<BoxCollider>();
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(3, height, 1);
        Make("AI", enemy).AddComponent<AIRig>().AI.WorkingMemory.SetItem<int>("aiHealth", 100);
        enemy.SetActive(true);
        return enemy;
    }

    protected static int Health(GameObject enemy)
    {
        return enemy.GetComponentInChildren<AIRig>().AI.WorkingMemory.GetItem<int>("aiHealth");
    }
}
