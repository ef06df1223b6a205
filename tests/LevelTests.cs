/*
 * Drives the level scene, build index 4, by building its objects in code, letting GameController
 * run a frame, then calling its handlers or advancing time. The tests check the panels it shows,
 * PlayerPrefs, Time.timeScale, its static flags and the scene loaded next. OpenLevel rebuilds the
 * scene on each call, so one test can reopen the level several times, while PlayerPrefs and static
 * fields such as LevelController.levelSelected keep their values across those reopenings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level, scene 4, through GameController and WeaponHandler.</summary>
public class LevelTests : SceneTest
{
    readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    GameController game;

    void OpenLevel(int selected)
    {
        Host.Start(Game, 4);
        LevelController.levelSelected = selected;
        // The panels are kept by name so tests can read their state later; every one but PauseBtn
        // must start hidden, as the first test checks.
        foreach (string name in new[] { "PausePanel", "ClearPanel", "FailPanel", "PauseBtn", "AlertPanel", "Review" }) panels[name] = Obj(name);
        foreach (string name in new[] { "ELengthLeft", "ELengthTotal", "TotalScore" }) Add<Text>(name);
        // Three rescuers tagged Rescuers, each with an Animator on a Body child; the fail test
        // destroys two of them and expects the fail panel.
        for (int i = 0; i < 3; i++) Add<Animator>("Body", Obj("Rescuer", null, "Rescuers"));
        game = Add<GameController>("Game");
        game.Levels = new GameObject[8];
        for (int i = 0; i < game.Levels.Length; i++)
        {
            game.Levels[i] = Obj("Level" + i);
            // Even-numbered levels get one Flesh enemy and odd ones two, since e runs from 0 to i
            // % 2; level 3 thus shows "2" in ELengthTotal.
            for (int e = 0; e <= i % 2; e++) Obj("Enemy", game.Levels[i], "Flesh").AddComponent<EnemiesCounter>();
            // All levels start inactive, so the one active afterwards is the controller's choice
            // from levelSelected.
            game.Levels[i].SetActive(false);
        }
        Host.Frame(0.05f);
    }

    static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void LevelStartsTheSelectedLevelWithPanelsHidden()
    {
        PlayerPrefs.SetInt("Score", 700);
        OpenLevel(3);
        Assert.True(game.Levels[3].activeSelf);
        Assert.False(game.Levels[2].activeSelf || game.Levels[4].activeSelf);
        Assert.Equal("2", Shown("ELengthTotal"));
        Assert.Equal("2", Shown("ELengthLeft"));
        Assert.Equal("$700", Shown("TotalScore"));
        foreach (GameObject panel in panels.Values) Assert.Equal(panel.name == "PauseBtn", panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameController.FailerFlag);
    }

    [Fact]
    public void AlertShowsAboveLevelFiveWithoutTheSniperAndCloses()
    {
        // Levels 5 and 6 show the alert while the Sniper pref is unset; level 4 does not, and with
        // Sniper at 1 neither does level 7.
        OpenLevel(5);
        Assert.True(panels["AlertPanel"].activeSelf);
        game.CancelAlertPanel();
        Assert.False(panels["AlertPanel"].activeSelf);
        OpenLevel(6);
        game.DoneMapAlert();
        Assert.False(panels["AlertPanel"].activeSelf);
        OpenLevel(4);
        Assert.False(panels["AlertPanel"].activeSelf);
        PlayerPrefs.SetInt("Sniper", 1);
        OpenLevel(7);
        Assert.False(panels["AlertPanel"].activeSelf);
    }

    [Fact]
    public void ClearingAFirstLevelStopsTimeAdvancesItAndAsksForAReview()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        OpenLevel(1);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Flesh")) UnityEngine.Object.Destroy(enemy);
        // With every enemy gone the counter already reads 0 after 2.9 s, but the clear panel
        // appears only between 2.9 and 3.1 s, as the two steps check.
        Play(2.9f);
        Assert.False(panels["ClearPanel"].activeSelf);
        Assert.Equal("0", Shown("ELengthLeft"));
        Play(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(panels["ClearPanel"].activeSelf && panels["Review"].activeSelf);
        Play(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(2, LevelController.levelSelected);
        game.NoReview();
        Assert.False(panels["Review"].activeSelf);

        // Clearing level 0 while CurrentLevel is already 2 leaves CurrentLevel at 2 but still
        // selects the next level, 1.
        OpenLevel(0);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Flesh")) UnityEngine.Object.Destroy(enemy);
        Play(3.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, LevelController.levelSelected);
        game.PostReview();
        Assert.Equal(1, PlayerPrefs.GetInt("Review"));
        Assert.EndsWith("id=com.example.shootergame", Application.openedURL);
        Assert.False(panels["Review"].activeSelf);
    }

    [Fact]
    public void LosingRescuersOrAForcedFailShowsTheFailPanel()
    {
        OpenLevel(0);
        GameObject[] rescuers = GameObject.FindGameObjectsWithTag("Rescuers");
        UnityEngine.Object.Destroy(rescuers[0]);
        Play(2f);
        Assert.False(panels["FailPanel"].activeSelf);
        // The first loss alone raises no fail within 2 s; after the second, the fail panel appears
        // between 1.9 and 2.1 s later.
        UnityEngine.Object.Destroy(rescuers[1]);
        Play(1.9f);
        Assert.False(panels["FailPanel"].activeSelf);
        Play(0.2f);
        Assert.True(panels["FailPanel"].activeSelf);
        Assert.True(GameController.scoreBool);
        Assert.Equal(0f, Time.timeScale);

        OpenLevel(0);
        GameController.FailerFlag = true;
        Play(2.1f);
        Assert.True(panels["FailPanel"].activeSelf);
    }

    [Fact]
    public void PauseResumesAndEachButtonLoadsItsScene()
    {
        OpenLevel(0);
        game.GamePause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(panels["PausePanel"].activeSelf);
        game.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(panels["PausePanel"].activeSelf);

        // Each handler paired with the build index it must load: Replay reloads 4, Level and Next
        // go to the map at 3, Store to 2 and Home to 0.
        var buttons = new List<Tuple<Action<GameController>, int>>
        {
            Tuple.Create<Action<GameController>, int>(g => g.Replay(), 4),
            Tuple.Create<Action<GameController>, int>(g => g.Level(), 3),
            Tuple.Create<Action<GameController>, int>(g => g.Next(), 3),
            Tuple.Create<Action<GameController>, int>(g => g.Store(), 2),
            Tuple.Create<Action<GameController>, int>(g => g.Home(), 0),
        };
        foreach (var button in buttons)
        {
            OpenLevel(0);
            button.Item1(game);
            Host.Frame(0.05f);
            Assert.Equal(button.Item2, Scene);
            // The controller of the scene just left must compare equal to null, as Unity's
            // destroyed objects do.
            Assert.True(game == null);
        }
        Assert.True(ADManager.showInterstitial);
    }

    [Fact]
    public void OwnedWeaponsIncludingTheStoreGrenadeAndAlwaysTheKnife()
    {
        OpenLevel(0);
        PlayerPrefs.SetInt("AK47", 1);
        PlayerPrefs.SetInt("GrenadePurchased", 1);
        var handler = Add<WeaponHandler>("Weapons");
        // Reflection fills every public GameObject field of WeaponHandler with a new object named
        // after the field and carrying WeaponBehavior, so an added field is covered without
        // changing the test.
        foreach (var field in typeof(WeaponHandler).GetFields())
            if (field.FieldType == typeof(GameObject)) field.SetValue(handler, Add<WeaponBehavior>(field.Name).gameObject);
        Host.Frame(0.05f);
        Func<GameObject, bool> has = weapon => weapon.GetComponent<WeaponBehavior>().haveWeapon;
        Assert.True(has(handler.Knife) && has(handler.AK47) && has(handler.Garnade));
        Assert.False(has(handler.Sniper) || has(handler.Shotgun) || has(handler.M4) || has(handler.Pistol));
        Assert.False(handler.knifePickup.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Knife"));
        // A pref set after the handler started is picked up on a later frame.
        PlayerPrefs.SetInt("Pistol", 1);
        Host.Frame(0.05f);
        Assert.True(has(handler.Pistol));
    }
}
