/*
 * Runs the classes named in the Old scene list. Each test starts from that five-name list, so
 * every scene index in an assert counts into it. Builder methods create the objects, tags and
 * arrays a script looks up. They then call Fill so no public GameObject field is null, and run one
 * frame before returning. State passes between scenes through PlayerPrefs keys and static fields
 * (triger_enter.resc_game, level_manager.coin), which tests set before building a scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The older version's classes, played against its own build list.</summary>
public class OldVersionTests : SceneTest
{
    /// <summary>
    /// Index 0 splash, 1 menu, 2 levels, 3 scene1, 4 scene_level; Scene is compared against these
    /// positions.
    /// </summary>
    static readonly string[] Old = { "splash", "menu", "levels", "scene1", "scene_level" };

    /// <summary>Fills each public GameObject field that is still empty with a new object of its name.</summary>
    static void Fill(object script)
    {
        // Looks at public fields by reflection and fills only GameObject ones still null, each
        // named after its field; values assigned earlier are kept.
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null) field.SetValue(script, Obj(field.Name));
    }

    [Fact]
    public void SplashLoadsSceneOneAfterTwoSeconds()
    {
        Host.Start(Old);
        Add<splash>("Splash");
        // The switch to index 1 happens between 1.95 and 2.05 seconds.
        Play(1.95f);
        Assert.Equal(0, Scene);
        Play(0.1f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void OldMainMenuSwitchesPanelsQuitsAndPlays()
    {
        Host.Start(Old, 1);
        // The panels are only created by name, never assigned, yet GameStarter's panel fields are
        // set after a frame, so it finds them by name itself.
        foreach (string panel in new[] { "MainPanel", "QuitPanel", "OptionsPanel" }) Obj(panel);
        var menu = Add<GameStarter>("Menu");
        Host.Frame(0.05f);
        Assert.False(menu.QuitPanel.activeSelf || menu.OptionsPanel.activeSelf);
        menu.Options();
        Assert.True(menu.OptionsPanel.activeSelf && !menu.MainPanel.activeSelf);
        menu.Options_Done();
        Assert.True(menu.MainPanel.activeSelf && !menu.OptionsPanel.activeSelf);
        // Escape in the main menu opens the quit panel in place of the main panel.
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0.05f);
        Assert.True(menu.QuitPanel.activeSelf && !menu.MainPanel.activeSelf);
        menu.No();
        Assert.True(menu.MainPanel.activeSelf && !menu.QuitPanel.activeSelf);
        menu.Rate();
        Assert.EndsWith("id=com.example.shootergame", Application.openedURL);
        menu.More();
        Assert.EndsWith("developer?id=Example+Studio", Application.openedURL);
        // PingPong bounces t within 1 to 3: t 3 gives 2, t 4.5 gives 1.5.
        Assert.Equal(2f, menu.PingPong(3f, 1f, 3f));
        Assert.Equal(1.5f, menu.PingPong(4.5f, 1f, 3f));
        menu.Yes();
        Assert.True(Application.quitRequested);
        menu.Play();
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
    }

    levelsel OpenMissionSelect()
    {
        // Starts on index 2 with a p1-tagged particle object and Level2 to Level9 tagged level2 to
        // level9, which levelsel looks up by tag; Fill runs before the Text and RectTransform
        // fields are set, as it only fills GameObjects.
        Host.Start(Old, 2);
        Obj("Particles", null, "p1");
        for (int i = 2; i <= 9; i++) Obj("Level" + i, null, "level" + i);
        var select = Add<levelsel>("Select");
        Fill(select);
        select.MissionText = Add<Text>("Mission");
        select.allmessages = new[] { "m1", "m2", "m3", "m4", "m5", "m6", "m7", "m8" };
        select.mypanel = Obj("Panel").AddComponent<RectTransform>();
        Host.Frame(0.05f);
        return select;
    }

    [Fact]
    public void OldMissionSelectPicksALevelHidesClearedOnesAndPlays()
    {
        // With scene 2 set to 1 the object tagged level3 is no longer found while level2 still is;
        // FindGameObjectWithTag returns only active objects.
        PlayerPrefs.SetInt("scene 2", 1);
        levelsel select = OpenMissionSelect();
        Assert.Null(GameObject.FindGameObjectWithTag("p1"));
        Assert.Null(GameObject.FindGameObjectWithTag("level3"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("level2"));
        // Levels(n) stores game_level n, shows allmessages[n - 1] and turns the particles on.
        select.Levels(3);
        Assert.Equal(3, PlayerPrefs.GetInt("game_level"));
        Assert.Equal("m3", select.MissionText.text);
        Assert.NotNull(GameObject.FindGameObjectWithTag("p1"));
        // The panel slides to x 1200 at some point between 0.3 and 0.7 seconds.
        Play(0.3f);
        Assert.NotEqual(1200f, select.mypanel.anchoredPosition.x);
        Play(0.4f);
        Assert.Equal(1200f, select.mypanel.anchoredPosition.x);

        // play hides the typed text and shows loading; the load into index 3 lands between 0.45
        // and 0.6 seconds later.
        select.play();
        Assert.False(select.auto_text.activeSelf);
        Assert.True(select.loading.activeSelf);
        Play(0.45f);
        Assert.Equal(2, Scene);
        Play(0.15f);
        Assert.Equal(3, Scene);

        OpenMissionSelect();
        // Escape in mission select returns to the menu at index 1.
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
    }

    /// <summary>The older level scene: one enemy in the stored game_level's part.</summary>
    level_manager OpenOldLevel()
    {
        Host.Start(Old, 3);
        // The static flag survives scene loads and earlier tests in the same process, so it is
        // cleared before each level build.
        triger_enter.resc_game = false;
        Obj("Particles", null, "p1");
        Add<Text>("total_enemy");
        Add<Text>("current_enemy");
        var level = Add<level_manager>("Level_manager");
        level.player = Add<FPSPlayer>("Player").gameObject;
        // Eight parts, all inactive, part i placing the player at (i, 0, 0) with its own skybox
        // copy, so tests can tell which part was chosen.
        level.level_array = new GameObject[8];
        level.player_position = new Vector3[8];
        level.player_rotation = new Vector3[8];
        level.skybox = new Material[8];
        for (int i = 0; i < 8; i++)
        {
            level.level_array[i] = Obj("Part" + i);
            level.level_array[i].SetActive(false);
            level.player_position[i] = new Vector3(i, 0f, 0f);
            level.skybox[i] = new Material(RenderSettings.skybox);
        }
        // One Flesh enemy goes into part game_level - 1, with unset or 0 clamped to part 0:
        // game_level 2 puts it in Part1.
        Obj("Enemy", level.level_array[System.Math.Max(1, PlayerPrefs.GetInt("game_level")) - 1], "Flesh");
        level.allmessages = new[] { "m1", "m2", "m3", "m4", "m5" };
        level.MissionText = Add<Text>("Mission");
        level.PlayPanel = Obj("PlayPanel").AddComponent<RectTransform>();
        level.main_panel = Obj("MainPanel").AddComponent<RectTransform>();
        level.playerCameraScript = Add<SmoothMouseLook>("Look");
        level.rd = Add<RadarSystem>("Radar");
        Fill(level);
        Host.Frame(0.05f);
        return level;
    }

    [Fact]
    public void OldLevelStartsTheStoredLevelAndPaysOnClear()
    {
        PlayerPrefs.SetInt("game_level", 2);
        PlayerPrefs.SetInt("my_points", 500);
        level_manager level = OpenOldLevel();
        // game_level 2 activates part index 1, moves the player to (1, 0, 0), sets skybox[1],
        // counts one Flesh enemy and loads coin from my_points.
        Assert.Equal(2, level.level);
        Assert.True(level.level_array[1].activeSelf);
        Assert.Equal(new Vector3(1f, 0f, 0f), level.player.transform.localPosition);
        Assert.Same(level.skybox[1], RenderSettings.skybox);
        Assert.Equal("1", GameObject.Find("total_enemy").GetComponent<Text>().text);
        Assert.Equal(500, level_manager.coin);

        PlayerPrefs.SetInt("game_level", 1);
        level = OpenOldLevel();
        // Destroying the only enemy clears level 1: within a second 1000 points are added (500 to
        // 1500), scene 1 is marked, game_level becomes 2 and part 1 is shown, player controls and
        // radar are off, and the main panel sits at x 1180.
        Object.Destroy(GameObject.FindGameObjectWithTag("Flesh"));
        Play(1f);
        Assert.Equal(1500, PlayerPrefs.GetInt("my_points"));
        Assert.Equal(1500, level_manager.coin);
        Assert.Equal("m1", level.MissionText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("scene 1"));
        Assert.Equal(2, PlayerPrefs.GetInt("game_level"));
        Assert.True(level.level_array[1].activeSelf && level.ss.activeSelf);
        Assert.False(level.fps_controler.activeSelf || level.TEXT_fail.activeSelf || level.rd.enabled || level.playerCameraScript.enabled);
        Assert.Equal(1180f, level.main_panel.anchoredPosition.x);

        // Clearing the last of the eight parts with resc_game set wraps game_level to 1 and shows
        // part 0. The extra enemy in inactive part 0 is skipped by the tag search, so the part-7
        // enemy is the one destroyed.
        PlayerPrefs.SetInt("game_level", 8);
        level = OpenOldLevel();
        triger_enter.resc_game = true;
        Obj("Enemy", level.level_array[0], "Flesh");
        Object.Destroy(GameObject.FindGameObjectWithTag("Flesh"));
        Play(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("game_level"));
        Assert.True(level.level_array[0].activeSelf);
    }

    [Fact]
    public void OldLevelLossOffersOneContinueThatAFinishedVideoRedeems()
    {
        level_manager level = OpenOldLevel();
        // A loss offers the game menu with its continue option and stops the player controller.
        level.player.GetComponent<FPSPlayer>().ApplyDamage(100f);
        level.level_status(false);
        Assert.True(level.gameMenu.activeSelf && level.continueGame.activeSelf && level.failed_text.activeSelf);
        Assert.False(level.fps_controler.activeSelf);

        // An available HZIncentivizedAd alone does not continue; a finished Advertisement video
        // restores 100 hit points, hides the menus, restores control and radar, and stores
        // Continue 1.
        Heyzap.HZIncentivizedAd.available = true;
        level.Continue();
        Assert.True(level.gameMenu.activeSelf);
        Advertisement.readyVideo = ShowResult.Finished;
        level.Continue();
        Assert.Equal(100f, level.player.GetComponent<FPSPlayer>().hitPoints);
        Assert.False(level.gameMenu.activeSelf || level.failed_text.activeSelf);
        Assert.True(level.fps_controler.activeSelf && level.rd.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Continue"));

        // After a continue has been used, the next loss shows the game menu without the continue
        // option.
        level.level_status(false);
        Assert.True(level.gameMenu.activeSelf);
        Assert.False(level.continueGame.activeSelf);
    }

    controller_puse OpenOldPause()
    {
        // One Flesh enemy makes the total read "1"; pause_menu shares its panel, gui and bullets
        // objects with controller_puse through the tuple copies, so both scripts act on the same
        // objects.
        Host.Start(Old, 3);
        Obj("Enemy", null, "Flesh");
        var pause = Add<controller_puse>("Pause");
        var menu = pause.gameObject.AddComponent<pause_menu>();
        menu.rs = Add<RadarSystem>("Radar").gameObject;
        Fill(menu);
        (pause.PausePanel, pause.gui, pause.bullets) = (menu.pause_panel, menu.gui, menu.bullets);
        (pause.total_enemy, pause.current_enemy) = (Add<Text>("Total"), Add<Text>("Left"));
        Host.Frame(0.05f);
        return pause;
    }

    [Fact]
    public void OldPauseStopsTimeAfterASecondAndResumesOrLeaves()
    {
        controller_puse pause = OpenOldPause();
        pause_menu menu = pause.GetComponent<pause_menu>();
        RadarSystem radar = menu.rs.GetComponent<RadarSystem>();
        Assert.Equal("1", pause.total_enemy.text);
        Assert.False(menu.player.activeSelf || menu.controls.activeSelf);
        // Disabled first so the test can see PauseBtn enable it.
        menu.enabled = false;
        pause.PauseBtn();
        Assert.False(menu.gui.activeSelf || menu.bullets.activeSelf || radar.enabled);
        Assert.True(menu.enabled && menu.pause_panel.activeSelf);
        // Time stops between 0.9 and 1.1 seconds after PauseBtn, not at once.
        Play(0.9f);
        Assert.Equal(1f, Time.timeScale);
        Play(0.2f);
        Assert.Equal(0f, Time.timeScale);
        menu.Resume();
        Assert.True(menu.gui.activeSelf && menu.bullets.activeSelf && radar.enabled && menu.player.activeSelf);
        Assert.False(menu.enabled || menu.pause_panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        OpenOldPause().GetComponent<pause_menu>().Restart();
        Host.Frame(0.05f);
        Assert.Equal(2, Scene);

        menu = OpenOldPause().GetComponent<pause_menu>();
        // Time is stopped when GoToMenu is called, yet the loading panel shows and the switch to
        // index 0 comes between 4.9 and 5.1 seconds later.
        Time.timeScale = 0f;
        menu.GoToMenu();
        Assert.True(menu.loadig_pan.activeSelf);
        Play(4.9f);
        Assert.Equal(3, Scene);
        Play(0.2f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void EnemyWalksInShootsThePlayerAndDiesOnTheSecondHit()
    {
        // The player is 8 units past the spot; at speed 4 the enemy covers the 2 units to the spot
        // in the first half second and starts shooting.
        GameObject player = Obj("Player", null, "Player");
        player.AddComponent<BoxCollider>();
        var hp = player.AddComponent<FPSPlayer>();
        player.transform.position = new Vector3(0f, 0f, 10f);
        var foe = Add<enemy>("Enemy");
        foe.gameObject.AddComponent<Animation>();
        foe.gameObject.AddComponent<BoxCollider>();
        var gun = foe.s_player = foe.gameObject.AddComponent<Shot_on_Player>();
        (gun.target, gun.projectile, gun.damage_player, gun.nextFire, gun.speed) = (player.transform, Add<Rigidbody>("Bullet").gameObject, 25f, 1f, 2f);
        (foe.speed, foe.target_one, foe.target_two) = (4f, Obj("Spot").transform, player.transform);
        foe.target_one.position = new Vector3(0f, 0f, 2f);
        Play(0.5f);
        Assert.Equal(foe.target_one.position, foe.transform.position);
        Assert.True(gun.shoot);
        Assert.Equal(100f, hp.hitPoints);
        // nextFire 1 puts the first shot a second after arrival: 25 damage leaves 75, and the
        // bullet leaves from the spot toward the player at speed 2 along z.
        Play(1f);
        Assert.Equal(75f, hp.hitPoints);
        Rigidbody shot = GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0f, 0f, 2f), shot.velocity);
        Assert.Equal(foe.target_one.position, shot.transform.position);

        // The second Damage kills: the collider is disabled at once, shooting stops by the next
        // frame, and the object is removed about four seconds later.
        foe.Damage();
        Assert.False(foe.IsDead);
        foe.Damage();
        Assert.True(foe.IsDead);
        Assert.False(foe.GetComponent<BoxCollider>().enabled);
        Host.Frame(0.05f);
        Assert.False(gun.shoot);
        Play(3.9f);
        Assert.True(foe);
        Play(0.2f);
        Assert.False(foe);

        // A collider tagged Player with no FPSPlayer takes the shot but no damage, once a second.
        GameObject decoy = Obj("Decoy", null, "Player");
        decoy.AddComponent<BoxCollider>().transform.position = new Vector3(0f, 0f, -10f);
        var turret = Add<Shot_on_Player>("Turret");
        (turret.target, turret.projectile, turret.nextFire, turret.shoot) = (decoy.transform, Add<Rigidbody>("Shell").gameObject, 1f, true);
        Play(1.5f);
        // Only "Shell(Clone)" objects are counted, so the earlier bullet clones do not affect the
        // count.
        Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Rigidbody>(), r => r.name == "Shell(Clone)"));
    }

    [Fact]
    public void MovingEnemySetsOffAfterTwoSeconds()
    {
        var walker = Add<moving_enemy>("Walker");
        walker.gameObject.AddComponent<Animation>();
        (walker.speed, walker.anim1, walker.target_one) = (2f, "Walk", Obj("Spot").transform);
        walker.target_one.position = new Vector3(0f, 0f, 5f);
        // The walker waits about two seconds, then at speed 2 covers roughly 1.8 units in the next
        // 0.9 seconds while its animation plays.
        Play(1.9f);
        Assert.Equal(Vector3.zero, walker.transform.position);
        Play(1f);
        Assert.InRange(walker.transform.position.z, 1.5f, 2.5f);
        Assert.True(walker.GetComponent<Animation>().isPlaying);

        var guard = Add<moving_enemy>("Guard");
        guard.gameObject.AddComponent<Animation>();
        (guard.speed, guard.target_one, guard.target_two, guard.target_three) = (2f, Obj("Post").transform, Obj("Door").transform, Obj("Exit").transform);
        guard.target_three.position = new Vector3(5f, 0f, 0f);
        // With three targets set, the guard stays at the origin for these three seconds.
        Play(3f);
        Assert.Equal(Vector3.zero, guard.transform.position);
    }

    [Fact]
    public void RescueTriggerAndHostageFollowTheLevel()
    {
        BoxCollider zone = Add<BoxCollider>("Zone");
        zone.isTrigger = true;
        zone.gameObject.AddComponent<triger_enter>();
        GameObject crate = Obj("Crate"), hostage = Obj("Hostage", null, "rescue");
        crate.AddComponent<BoxCollider>();
        hostage.AddComponent<BoxCollider>();
        // Both start outside the trigger and move in on later frames; only the rescue-tagged
        // hostage sets resc_game, the untagged crate does not.
        crate.transform.position = hostage.transform.position = new Vector3(5f, 0f, 0f);
        Host.Frame(0.05f);
        crate.transform.position = Vector3.zero;
        Host.Frame(0.05f);
        Assert.False(triger_enter.resc_game);
        hostage.transform.position = new Vector3(0.5f, 0f, 0f);
        Host.Frame(0.05f);
        Assert.True(triger_enter.resc_game);

        // OpenOldLevel clears resc_game and places one Flesh enemy; the civilian waits while that
        // enemy exists.
        OpenOldLevel();
        var walker = Add<Animator>("Civilian").gameObject.AddComponent<recue>();
        (walker.speed, walker.target) = (2f, Obj("Exit").transform);
        walker.target.position = new Vector3(0f, 0f, 1f);
        Play(1f);
        Assert.Equal(Vector3.zero, walker.transform.position);
        // Once the enemy is gone the civilian starts walking, covers the 1 unit to the target at
        // speed 2, and clears Walk on arrival.
        Object.Destroy(GameObject.FindGameObjectWithTag("Flesh"));
        Play(0.3f);
        Assert.True(walker.GetComponent<Animator>().GetBool("Walk"));
        Play(0.3f);
        Assert.Equal(walker.target.position, walker.transform.position);
        Assert.False(walker.GetComponent<Animator>().GetBool("Walk"));
    }

    [Fact]
    public void LoadingBarShowsTheFirstMessageAndFollowsTheLoad()
    {
        // Starts on index 2; Levels(1) shows the first message, stores banner "True" and shows the
        // loading object.
        Host.Start(Old, 2);
        var bar = Add<LoadingBar>("Bar");
        (bar.allmessages, bar.MissionText, bar.loading) = (new[] { "m1" }, Add<Text>("Mission"), Obj("Loading"));
        bar.loading.SetActive(false);
        Host.Frame(0.05f);
        bar.Levels(1);
        Assert.Equal("m1", bar.MissionText.text);
        Assert.Equal("True", PlayerPrefs.GetString("banner"));
        Assert.True(bar.loading.activeSelf);
        Host.Frame(0.05f);
        Host.Frame(0.05f);
        // progress is private and read by reflection; two frames after Levels the load has reached
        // 0.9 and index 3.
        Assert.Equal(0.9f, (float)typeof(LoadingBar).GetField("progress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(bar));
        // The GUI matrix scales by 1080/640 across and 1920/1136 down.
        Assert.Equal(new Vector3(1080f / 640f, 1920f / 1136f, 1f), GUI.matrix.scale);
        Assert.Equal(3, Scene);
    }
}
