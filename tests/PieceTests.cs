/*
 * Checks single scripts that several scenes share: camera follow and recoil, the rescue marker,
 * movers and spinners, typed text, the lasting music object, and timed activation and destruction.
 * Also covered is the Loading script. Each test builds only the objects the script reads, advances
 * time with Play or Host.Frame, and checks positions, angles, Animator values or whether objects
 * still exist. A destroyed UnityEngine.Object compares as false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The level's parts and the helpers that several scenes use.</summary>
public class PieceTests : SceneTest
{
    [Fact]
    public void CameraFollowsThePlayerDipsTheGunOnLandingAndDropsAStrayKick()
    {
        GameObject root = Obj("Root"), player = Obj("Player", root);
        var walker = player.AddComponent<FPSRigidBodyWalker>();
        walker.mainObj = root;
        var sights = player.AddComponent<Ironsights>();
        player.AddComponent<FPSPlayer>();
        player.transform.position = new Vector3(5f, 1f, 0f);
        // The camera is tagged MainCamera under a holder, and the asserts check the holder's
        // position against the player.
        GameObject camera = Obj("MainCamera", Obj("CameraHolder"), "MainCamera");
        camera.AddComponent<Camera>();
        var kick = Add<CameraKick>("Gun");
        kick.gameObject.AddComponent<Animation>();
        kick.playerObj = player;

        // A tenth of a second in, jumpAmt is negative, the landing dip; a second later the dip is
        // gone and the holder is within 0.01 of the player.
        Play(0.1f);
        Assert.True(sights.jumpAmt < -0.001f);
        // A pitch kick set with no recoil animation playing is dropped to 0; with Recoil playing
        // the same kick is kept.
        kick.CameraPitchAmt = 3f;
        Play(1f);
        Assert.True(Vector3.Distance(camera.transform.parent.position, player.transform.position) < 0.01f);
        Assert.Equal(0f, sights.jumpAmt);
        Assert.Equal(0f, kick.CameraPitchAmt);

        kick.GetComponent<Animation>().Play("Recoil");
        kick.CameraPitchAmt = 3f;
        Play(0.1f);
        Assert.Equal(3f, kick.CameraPitchAmt);
    }

    [Fact]
    public void RescueMarkerStopsAndTheCiviliansWalkToThePlayer()
    {
        GameObject group = Obj("Group");
        var marker = Add<RescueTarget>("Marker", group);
        marker.scaleRate = 0.01f;
        marker.initialScale = 1f;
        marker.player = Obj("Player", null, "Player");
        // The player starts 20 units away: the marker keeps growing and the civilian stands still.
        marker.player.transform.position = new Vector3(20f, 0f, 0f);
        var civilian = Add<Animator>("Civilian", group);
        civilian.transform.position = new Vector3(-10f, 0f, 0f);
        marker.civilians = new List<GameObject> { civilian.gameObject };
        Play(0.3f);
        Assert.True(marker.transform.localScale.x > 1.01f);
        Assert.Equal(0f, civilian.GetFloat("speed"));

        // With the player 1 unit away the marker and civilian leave the group, the marker's scale
        // stops changing and the civilian's Animator speed becomes 0.3.
        marker.player.transform.position = new Vector3(1f, 0f, 0f);
        Host.Frame(0.05f);
        Assert.Null(marker.transform.parent);
        Assert.Null(civilian.transform.parent);
        Assert.Equal(0.3f, civilian.GetFloat("speed"));
        Vector3 scale = marker.transform.localScale;
        Play(3f);
        Assert.Equal(scale, marker.transform.localScale);
        // The civilian moves 6.1 units in 3.05 seconds, 2 units a second, from x -10 to -3.9.
        Assert.Equal(new Vector3(-3.9f, 0f, 0f), civilian.transform.position);
        Play(3f);
        float left = Vector3.Distance(civilian.transform.position, marker.player.transform.position);
        // The civilian stops between 2.8 and 3 units from the player, with speed back at 0.
        Assert.True(left <= 3f && left > 2.8f, left.ToString());
        Assert.Equal(0f, civilian.GetFloat("speed"));
    }

    [Fact]
    public void MoversPatrolAndSpin()
    {
        var mover = Add<MoveAround>("Guard");
        mover.target_one = Obj("One").transform;
        mover.target_one.position = new Vector3(10f, 0f, 0f);
        mover.target_two = Obj("Two").transform;
        mover.target_two.position = new Vector3(10f, 0f, 10f);
        mover.speed = 5f;
        // At speed 5 the guard is halfway to target one after a second, facing +x (yaw 90).
        Play(1f);
        Assert.Equal(new Vector3(5f, 0f, 0f), mover.transform.position);
        Assert.Equal(90f, mover.transform.localEulerAngles.y, 3);
        Play(2.7f);
        Assert.True(Vector3.Distance(mover.transform.position, mover.target_two.position) <= 1f);
        // Once near target two it turns back, heading away with yaw 180.
        Play(1f);
        Assert.True(Vector3.Distance(mover.transform.position, mover.target_two.position) > 1.5f);
        Assert.Equal(180f, mover.transform.localEulerAngles.y, 0);

        var spinner = Add<Rotate>("Fan");
        spinner.angle = 10f;
        var wings = Add<RotateWings>("Heli");
        // Play is given 0.3 seconds in 0.1 second steps: the fan reaches 30 degrees about z (10
        // each step), the rotor 150 degrees about y.
        Play(0.3f, 0.1f);
        Assert.Equal(30f, spinner.transform.localEulerAngles.z, 3);
        Assert.Equal(150f, wings.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void TextIsRetypedOnEachEnable()
    {
        Text text = Add<Text>("Message");
        text.text = "GO ON";
        text.gameObject.AddComponent<AutoTypeText>().letterPause = 0.2f;
        // Typing starts on enable with the first letter, one more each 0.2 seconds: after 0.45
        // seconds "GO " is shown.
        Host.Frame(0.05f);
        Assert.Equal("G", text.text);
        Play(0.4f);
        Assert.Equal("GO ", text.text);
        Play(1f);
        Assert.Equal("GO ON", text.text);
        // Re-enabling restarts from the first letter, not from the finished text.
        text.gameObject.SetActive(false);
        text.gameObject.SetActive(true);
        Assert.Equal("G", text.text);
        Play(1f);
        Assert.Equal("GO ON", text.text);
    }

    [Fact]
    public void OneMusicObjectSurvivesSceneLoads()
    {
        var music = Obj("SM", null, "SM");
        music.AddComponent<MusicController>();
        Host.Frame(0.05f);
        // The first SM object survives the scene load; a second SM made in the new scene is
        // removed, leaving the original as the only SM-tagged object.
        SceneManager.LoadScene(1);
        Host.Frame(0.05f);
        Obj("SM", null, "SM").AddComponent<MusicController>();
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
        Assert.Equal(music, Assert.Single(GameObject.FindGameObjectsWithTag("SM")));
    }

    [Fact]
    public void TimedActivatorActsOnEachEntryAfterItsDelay()
    {
        GameObject shown = Obj("Shown"), hidden = Obj("Hidden"), gone = Obj("Gone");
        shown.SetActive(false);
        var timer = Add<TimedObjectActivator>("Timer");
        // Activate and Deactivate fire at 1 second, Destroy at 2; ReloadLevel at 3 has no target
        // and reloads the current scene, index 0.
        timer.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Activate, delay = 1f },
            new TimedObjectActivator.Entry { target = hidden, action = TimedObjectActivator.Action.Deactivate, delay = 1f },
            new TimedObjectActivator.Entry { target = gone, action = TimedObjectActivator.Action.Destroy, delay = 2f },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 3f },
        };
        Play(0.9f);
        Assert.False(shown.activeSelf);
        Play(0.2f);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.True(gone);
        Play(1f);
        Assert.False(gone);
        Play(0.8f);
        Assert.True(timer);
        Play(0.2f);
        // The reload removes the timer with its scene and resets the time since level load.
        Assert.False(timer);
        Assert.Equal(0, Scene);
        Assert.True(Time.timeSinceLevelLoad < 0.2f);
    }

    [Fact]
    public void TimedDestructorDestroysItsObjectAndCanKeepTheChildren()
    {
        var fx = Add<TimedObjectDestructor>("Fx");
        GameObject spark = Obj("Spark", fx.gameObject);
        var keeper = Add<TimedObjectDestructor>("Keeper");
        GameObject shell = Obj("Shell", keeper.gameObject);
        // m_DetachChildren is private and set by reflection; it makes the keeper unparent its
        // children before going.
        typeof(TimedObjectDestructor).GetField("m_DetachChildren", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(keeper, true);
        // Both objects are destroyed between 0.95 and 1.05 seconds; the spark goes with its
        // parent, the detached shell stays at the root.
        Play(0.95f);
        Assert.True(fx && keeper);
        Play(0.1f);
        Assert.False(fx || spark || keeper);
        Assert.True(shell);
        Assert.Null(shell.transform.parent);
    }

    [Fact]
    public void LoadingAsksForTheInterstitialAndLoadsSceneOne()
    {
        // Time is stopped before Loading starts; after a frame it has asked for the interstitial
        // and set time back to 1.
        Time.timeScale = 0f;
        var loading = Add<Loading>("Loading");
        Host.Frame(0.05f);
        Assert.True(ADManager.showInterstitial);
        Assert.Equal(1f, Time.timeScale);
        // Loader loads index 1 by the next frame.
        loading.Loader();
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
    }
}
