using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void Job01_BootScene()
    {
        SceneFirstScript boot = Add<SceneFirstScript>("Boot");
        Activate(boot);
        Engine.RunFrame(0.02f);
        Assert.Equal("Start Level", Engine.sceneAsked);
        Assert.True(Drawn("Loading_UI"));

        // The language buttons, on a boot screen held before its Start.
        Engine.sceneAsked = null;
        // The first boot object's request was already checked and cleared, so a request seen below
        // can only come from this second one.
        boot = Add<SceneFirstScript>("Boot");
        boot.enabled = false;
        Activate(boot);
        // RuButton stores lang 2 and EngButton lang 1; the same key is overwritten, so the last
        // button pressed wins.
        boot.RuButton();
        Assert.Equal(2, PlayerPrefs.GetInt("lang"));
        boot.EngButton();
        Assert.Equal(1, PlayerPrefs.GetInt("lang"));
        // Nothing is asked after 0.16 s, and Start Level is asked after 0.22 s in all, so the wait
        // started here ends between those two times.
        Run(0.16f);
        Assert.Null(Engine.sceneAsked);
        Run(0.06f);
        Assert.Equal("Start Level", Engine.sceneAsked);
    }

    /// <summary>
    /// Seeds a game in progress (40 pistol rounds, weapon 2), so New Game can be seen wiping it and
    /// Continue keeping it.
    /// </summary>
    StartLevelScript StartMenu(int level)
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("pistolet", 40);
        PlayerPrefs.SetInt("cWeapon", 2);
        StartLevelScript start = Add<StartLevelScript>("StartMenu");
        start.newGame = Make("NewGame", start.gameObject);
        start.newContinue = Make("Continue", start.gameObject);
        start.loadingTexture = new Texture { name = "Loading" };
        Activate(start);
        return start;
    }

    [Fact]
    public void Job02_StartMenu()
    {
        StartLevelScript start = StartMenu(0);
        // With level 0 only New Game shows; the next test, with level 3, shows only Continue.
        Assert.True(start.newGame.activeSelf);
        Assert.False(start.newContinue.activeSelf);
        EasyTouch.Tap(start.newGame);
        // New Game writes the starting values: level 1, -1 for each of the three ammo keys and
        // weapon 0, replacing the 40 rounds and weapon 2 seeded above.
        Assert.Equal(new[] { 1, -1, -1, -1, 0 }, Saved("level", "pistolet", "avtomat", "shotgun", "cWeapon"));
        // The tap also sets the button's x scale to 0.85, compared to 3 decimals.
        Assert.Equal(0.85f, start.newGame.transform.localScale.x, 3);
        Run(0.16f);
        Assert.Null(Engine.sceneAsked);
        Run(0.06f);
        Assert.Equal("LevelsScene", Engine.sceneAsked);
        Assert.True(Drawn("Loading"));
    }

    [Fact]
    public void StartMenu_ContinueKeepsProgressAndExitQuits()
    {
        StartLevelScript start = StartMenu(3);
        Assert.False(start.newGame.activeSelf);
        Assert.True(start.newContinue.activeSelf);
        // The quit is triggered by tapping an object named ExitButton that the script holds no
        // field for.
        EasyTouch.Tap(Make("ExitButton"));
        Assert.True(Application.quitAsked);
        EasyTouch.Tap(start.newContinue);
        // Continue reaches the map after the same 0.22 s but leaves level 3 and the 40 pistol
        // rounds untouched.
        Run(0.22f);
        Assert.Equal("LevelsScene", Engine.sceneAsked);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(40, PlayerPrefs.GetInt("pistolet"));
    }

    LevelsSceneScript Map(int level)
    {
        PlayerPrefs.SetInt("level", level);
        LevelsSceneScript map = Add<LevelsSceneScript>("Map");
        map.levels = new List<GameObject>();
        map.levelsWay = new List<GameObject>();
        for (int i = 0; i < 10; i++)
        {
            // Ten level markers, each made with its index as a third argument, and ten path
            // pieces, all hidden at first; the frame run below lets the map lay itself out.
            map.levels.Add(Make("Level" + i, map.gameObject, i));
            map.levelsWay.Add(Make("Way" + i, map.gameObject));
            map.levelsWay[i].SetActive(false);
        }
        map.GoPrefab = Engine.Prefab(new GameObject("Go"));
        map.DonePrefab = Engine.Prefab(new GameObject("Done"));
        map.CSPrefab = Engine.Prefab(new GameObject("CS"));
        Activate(map);
        Engine.RunFrame(0.02f);
        return map;
    }

    [Fact]
    public void Job03_LevelMap()
    {
        LevelsSceneScript map = Map(3);
        // With level 3 saved, two levels count as done: Done clones sit at x 0 and 1, the first
        // two paths show, and marker 2 tests false through Object's bool operator, so it is
        // destroyed or null.
        Assert.Equal(new float[] { 0, 1 }, Object.FindObjectsOfType<Transform>().Where(t => t.name == "Done(Clone)").Select(t => t.position.x));
        Assert.Equal(new[] { true, true, false }, map.levelsWay.Take(3).Select(w => w.activeSelf));
        Assert.False(map.levels[2]);
        GameObject current = GameObject.Find("StartCurrentLevel");
        // StartCurrentLevel takes the removed marker's place, at x 2.
        Assert.Equal(2, current.transform.position.x);
        EasyTouch.Tap(current);
        // The current marker for level 3 loads Level_3; for level 1 the next test gets Comix_1
        // instead.
        Assert.Equal("Level_3", Engine.sceneAsked);
    }

    [Fact]
    public void LevelMap_FirstLevelOpensTheComicAndHomeGoesBack()
    {
        Map(1);
        EasyTouch.Tap(GameObject.Find("StartCurrentLevel"));
        Assert.Equal("Comix_1", Engine.sceneAsked);
        EasyTouch.Tap(Make("btn_Home"));
        Assert.Equal("Start Level", Engine.sceneAsked);
    }

    LevelPortal Portal()
    {
        LevelPortal portal = Add<LevelPortal>("Portal");
        portal.loadingTexture = new Texture { name = "Loading" };
        Activate(portal);
        Engine.RunFrame(0.02f);
        return portal;
    }

    [Fact]
    public void Job04_LevelProgress()
    {
        PlayerPrefs.SetInt("pistolet", 40);
        PlayerPrefs.SetInt("avtomat", 5);
        PlayerPrefs.SetInt("shotgun", 10);
        PlayerPrefs.SetInt("cWeapon", 2);
        Level();
        LevelPortal portal = Portal();
        Assert.Equal(new[] { pistol, kalash, shotgun }, change.weaponList);
        WeaponController p = pistol.GetComponent<WeaponController>();
        WeaponController k = kalash.GetComponent<WeaponController>();
        ShotgunController1 s = shotgun.GetComponent<ShotgunController1>();
        // The saved totals are split into loaded and spare: pistol 40 gives 30 and 10, rifle 5
        // gives 5 and 0, shotgun 10 gives 8 and 2.
        Assert.Equal(new[] { 30, 10, 5, 0, 8, 2 }, new[] { p._bullets, p.bullets, k._bullets, k.bullets, s._bullets, s.bullets });
        // cWeapon 2 selects the third entry of weaponList, the shotgun, and the pistol is hidden.
        Assert.True(shotgun.activeSelf);
        Assert.False(pistol.activeSelf);

        p._bullets = 3;
        Touch(portal, "OnTriggerEnter", body);
        // The portal saves loaded plus spare per weapon: pistol 3 + 10 = 13, rifle 5 + 0 = 5,
        // shotgun 8 + 2 = 10, together with level 2 and weapon 2.
        Assert.Equal(new[] { 2, 13, 5, 10, 2 }, Saved("level", "pistolet", "avtomat", "shotgun", "cWeapon"));
        Assert.Equal("LevelsScene", Engine.sceneAsked);
        // The loading texture is checked only after one more frame.
        Engine.RunFrame(0.02f);
        Assert.True(Drawn("Loading"));
    }

    [Fact]
    public void LevelProgress_LastLevelOpensTheEndComicWithoutSaving()
    {
        // With loadedLevel 10 the portal asks for Comix_2, and level keeps GetInt's default of 0,
        // so nothing was saved.
        Application.loadedLevel = 10;
        Level(0);
        Touch(Portal(), "OnTriggerEnter", body);
        Assert.Equal("Comix_2", Engine.sceneAsked);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void Job05_EndScene()
    {
        SceneEnd end = Add<SceneEnd>("End");
        Activate(end);
        // The store prefix follows Application.platform: the stub's default LinuxPlayer gets the
        // first one, Android the second.
        end.MoreGamesButton();
        Assert.StartsWith("https://itunes.apple.com/", Application.openedURL);
        Application.platform = RuntimePlatform.Android;
        end.MoreGamesButton();
        Assert.StartsWith("https://play.google.com/", Application.openedURL);

        PlayerPrefs.SetInt("level", 7);
        PlayerPrefs.SetInt("cWeapon", 2);
        // The end scene's New Game writes the same starting values as the start menu's,
        // overwriting level 7 and weapon 2, and goes to the map.
        end.ButtonNewGame();
        Assert.Equal(new[] { 1, -1, -1, -1, 0 }, Saved("level", "pistolet", "avtomat", "shotgun", "cWeapon"));
        Assert.Equal("LevelsScene", Engine.sceneAsked);
    }

    [Fact]
    public void Job06_InGameMenu()
    {
        Level(0);
        Run(0.1f);
        Assert.True(menu.pistoletImage.activeSelf);
        Assert.True(menu.ammoText.activeSelf);
        Assert.Equal("30 / 65", Ammo());

        // Pausing stops time and silences the listener; resuming below restores the volume from
        // the slider, 0.5, not 1.
        menu.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        menu.SettingsButton();
        Assert.True(menu.settingsPanel.activeSelf);
        Slider look = menu.cameraSlider.GetComponent<Slider>();
        Slider volume = menu.volumeSlider.GetComponent<Slider>();
        // The sliders open at 15 and 1.
        Assert.Equal(new[] { 15f, 1f }, new[] { look.value, volume.value });
        look.value = 30;
        volume.value = 0.5f;
        // Done applies the look speed to FPSController, stores the two slider values under C and
        // V, and returns to the pause panel.
        menu.DoneButton();
        Assert.Equal(30, player.GetComponent<FPSController>().rotateSpeed);
        Assert.Equal(new[] { 30f, 0.5f }, new[] { PlayerPrefs.GetFloat("C"), PlayerPrefs.GetFloat("V") });
        Assert.False(menu.settingsPanel.activeSelf);
        Assert.True(menu.pausePanel.activeSelf);
        menu.SettingsButton();
        menu.BackButton();
        Assert.False(menu.settingsPanel.activeSelf);
        menu.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.5f, AudioListener.volume);

        FPSController fps = player.GetComponent<FPSController>();
        // Each press toggles moveSpeed between 15 and 5.
        menu.BoostButton();
        Assert.Equal(15, fps.moveSpeed);
        menu.BoostButton();
        Assert.Equal(5, fps.moveSpeed);

        menu.ShowKeyImage();
        // The key image still shows after 1.46 s and is gone after 1.52 s, so it hides between
        // those times of scaled time, with timeScale back at 1.
        Run(1.46f);
        Assert.True(menu.keyImage.activeSelf);
        Run(0.06f);
        Assert.False(menu.keyImage.activeSelf);
    }

    [Fact]
    public void InGameMenu_SceneButtonsAndGameOver()
    {
        Level(0);
        LevelPortal portal = Portal();
        // Game over mutes every AudioSource and stops time.
        menu.GameOver();
        Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
        Assert.Equal(0, Time.timeScale);
        // Restart resets the time scale, starts the portal's fade and asks for Level_1 again.
        menu.RestartGame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(portal.startFade);
        Assert.Equal("Level_1", Engine.sceneAsked);
        menu.NextLevelButton();
        Assert.Equal("Level_2", Engine.sceneAsked);
        menu.ShowGameOver();
        Assert.True(menu.gameOverPanel.activeSelf);
        menu.ContinueButton();
        Assert.Equal(1, Time.timeScale);
        // sceneAsked holds a build index here rather than a name, so it must accept both kinds of
        // value.
        Assert.Equal(1, Engine.sceneAsked);
        // Exit goes back to the level map.
        menu.ExitGame();
        Assert.Equal("LevelsScene", Engine.sceneAsked);
    }
}
