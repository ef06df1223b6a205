/*
 * Drives the StartScene menu through its public button handlers and checks what follows:
 * PlayerPrefs, panel states, Animator flags, audio volumes, opened URLs and ad outcomes. Each test
 * builds the scene with OpenMenu, which creates every object the menu reads and then plays one
 * second. Tests that need saved state write PlayerPrefs before calling OpenMenu. Ad results are
 * picked by setting Advertisement.readyVideo or the HZIncentivizedAd flags before a call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, scene 0, through StartScene.</summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Set by OpenMenu and read back by the asserts; sound is the music source the menu's music
    /// volume is written to.
    /// </summary>
    AudioSource sound;
    GameObject removeAds;
    StartScene menu;

    /// <summary>
    /// The menu sets Animator bools on its bars and panels, so every panel gets an Animator; pass
    /// false for panels that must start hidden.
    /// </summary>
    static GameObject Panel(string name, bool active = true)
    {
        GameObject go = Obj(name);
        go.AddComponent<Animator>();
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Wires every field StartScene uses, then plays one second so start-up work and a second of
    /// skybox rotation have happened before any assert.
    /// </summary>
    void OpenMenu()
    {
        sound = Add<AudioSource>("SoundManager");
        removeAds = Obj("RemoveADS");
        menu = Add<StartScene>("Menu");
        menu.musicSlider = Add<Slider>("MusicSlider");
        menu.soundSlider = Add<Slider>("SoundSlider");
        menu.buttonsBar = Panel("ButtonsBar");
        menu.otherButtons = Panel("OtherButtons");
        menu.upperBar = Panel("UpperBar");
        menu.playerInfo = Panel("PlayerInfo");
        // NameField sits under PlayerInfo; the name test finds it with
        // FindObjectOfType<InputField> rather than through the menu.
        Add<InputField>("NameField", menu.playerInfo);
        menu.congraPanel = Panel("CongraPanel", false);
        menu.skippedADPanel = Panel("SkippedADPanel", false);
        menu.giftBtn = Panel("GiftBtn");
        menu.helpPanel = Panel("HelpPanel", false);
        menu.noadsLoadedPanel = Panel("NoADsLoadedPanel", false);
        menu.exitPanel = Panel("ExitPanel", false);
        menu.settingPanel = Panel("SettingPanel", false);
        menu.score = Add<Text>("Score");
        menu.currentLevel = Add<Text>("CurrentLevel");
        Play(1f);
    }

    /// <summary>
    /// Read the bools the menu sets on a bar's Animator, so tests can tell which slide-in or
    /// slide-out it asked for.
    /// </summary>
    bool InfoDone(GameObject bar) { return bar.GetComponent<Animator>().GetBool("InfoDone"); }
    bool Exit(GameObject bar) { return bar.GetComponent<Animator>().GetBool("Exit"); }

    [Fact]
    public void FirstStartStoresDefaultsAndShowsTheMenu()
    {
        OpenMenu();
        // With empty PlayerPrefs the first start writes defaults: score 500, both volumes 1, and
        // SettingFlag 1 to mark them as written.
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVol"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SoundVol"));
        Assert.Equal(1, PlayerPrefs.GetInt("SettingFlag"));
        Assert.Equal("$500", menu.score.text);
        // The label shows stored CurrentLevel plus one: unset reads "1", and a stored 2 reads "3"
        // in the next test.
        Assert.Equal("1", menu.currentLevel.text);
        Assert.True(menu.playerInfo.activeSelf);
        Assert.True(menu.giftBtn.activeSelf);
        Assert.True(removeAds.activeSelf);
        // Rotation tracks Time.time times 2, so after the one-second OpenMenu it must be past 1.9.
        Assert.Equal(Time.time * 2f, RenderSettings.skybox.GetFloat("_Rotation"), 3);
        Assert.True(RenderSettings.skybox.GetFloat("_Rotation") > 1.9f);
    }

    [Fact]
    public void LaterStartAppliesSavedStateAndFollowsRemoveAdsPref()
    {
        // With SettingFlag already 1 the menu keeps the saved volumes and score instead of writing
        // the defaults.
        PlayerPrefs.SetInt("SettingFlag", 1);
        PlayerPrefs.SetFloat("MusicVol", 0.3f);
        PlayerPrefs.SetFloat("SoundVol", 0.4f);
        PlayerPrefs.SetInt("Score", 1250);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // A stored name hides the name prompt and sends InfoDone to the three bars; Pistol 1 hides
        // the gift button, and RemoveADS 1 hides the remove-ads object.
        PlayerPrefs.SetString("Name", "Rex");
        PlayerPrefs.SetInt("Pistol", 1);
        PlayerPrefs.SetInt("RemoveADS", 1);
        OpenMenu();
        // Music volume goes to the SoundManager AudioSource, sound volume to the global
        // AudioListener.volume.
        Assert.Equal(0.3f, sound.volume);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal("$1250", menu.score.text);
        Assert.Equal("3", menu.currentLevel.text);
        Assert.False(menu.playerInfo.activeSelf);
        Assert.True(InfoDone(menu.upperBar) && InfoDone(menu.buttonsBar) && InfoDone(menu.otherButtons));
        Assert.False(menu.giftBtn.activeSelf);
        Assert.False(removeAds.activeSelf);

        // RemoveADS is read again on later frames, not only at start: clearing it and running one
        // frame shows the button again.
        PlayerPrefs.SetInt("RemoveADS", 0);
        Host.Frame(0.05f);
        Assert.True(removeAds.activeSelf);
    }

    [Fact]
    public void PlayerNameIsSavedOrDefaultedAndAnEmptyNameAsksAgain()
    {
        OpenMenu();
        Object.FindObjectOfType<InputField>().text = "Rex";
        menu.SaveName();
        Assert.Equal("Rex", PlayerPrefs.GetString("Name"));
        Assert.False(menu.playerInfo.activeSelf);
        Assert.True(InfoDone(menu.upperBar) && InfoDone(menu.buttonsBar) && InfoDone(menu.otherButtons));

        // Cancelling the name prompt still stores a name, the fixed default "COMMANDO".
        menu.CancelPlayerInfoBtn();
        Assert.Equal("COMMANDO", PlayerPrefs.GetString("Name"));

        // An empty name must not count as saved: after restarting the game and reopening the menu,
        // the prompt is shown again.
        menu.playerInfo.SetActive(true);
        Object.FindObjectOfType<InputField>().text = "";
        menu.SaveName();
        Host.Start(Game);
        OpenMenu();
        Assert.True(menu.playerInfo.activeSelf);
    }

    [Fact]
    public void SoundSettingsPreviewLiveSaveOnOkAndCancelOnlyCloses()
    {
        PlayerPrefs.SetInt("SettingFlag", 1);
        PlayerPrefs.SetFloat("MusicVol", 0.5f);
        PlayerPrefs.SetFloat("SoundVol", 0.6f);
        OpenMenu();
        // Setting loads the sliders from PlayerPrefs and asks both button bars to slide out.
        menu.Setting();
        Assert.True(menu.settingPanel.activeSelf);
        Assert.Equal(0.5f, menu.musicSlider.value);
        Assert.Equal(0.6f, menu.soundSlider.value);
        Assert.True(Exit(menu.buttonsBar) && Exit(menu.otherButtons));

        // Slider changes are applied to the audio at once but not saved, so Cancel leaves MusicVol
        // at 0.5.
        menu.musicSlider.value = 0.2f;
        menu.MusicVolumeChange();
        menu.soundSlider.value = 0.1f;
        menu.SoundVolumeChange();
        Assert.Equal(0.2f, sound.volume);
        Assert.Equal(0.1f, AudioListener.volume);
        menu.Cancel();
        Assert.False(menu.settingPanel.activeSelf);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVol"));

        // Reopening reloads the sliders from PlayerPrefs, dropping the 0.2 preview; OK then
        // applies both sliders, so music returns to 0.5 while sound becomes 0.7 and is saved.
        menu.Setting();
        Assert.Equal(0.5f, menu.musicSlider.value);
        menu.soundSlider.value = 0.7f;
        menu.OK();
        Assert.False(menu.settingPanel.activeSelf);
        Assert.False(Exit(menu.buttonsBar));
        Assert.Equal(0.5f, sound.volume);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVol"));
        Assert.Equal(0.7f, AudioListener.volume);
    }

    [Fact]
    public void HelpRunsTheTutorialFromItsFirstStepEachTime()
    {
        OpenMenu();
        // Two tutorial steps and a completion panel under HelpPanel; the TutorialController is
        // told where the tutorial starts and which panel marks it done.
        GameObject first = Obj("Step1", menu.helpPanel), second = Obj("Step2", menu.helpPanel), done = Obj("Done", menu.helpPanel);
        var tutorial = menu.helpPanel.AddComponent<TutorialController>();
        tutorial.firstObj = first;
        tutorial.completePanel = done;
        Tutorials step = first.AddComponent<Tutorials>();
        step.next = second;

        // Help hides the upper bar and shows the help panel with its first step, the completion
        // panel hidden.
        menu.Help();
        Assert.False(menu.upperBar.activeSelf);
        Assert.True(menu.helpPanel.activeSelf && first.activeSelf);
        Assert.False(done.activeSelf);
        // GOTIT hides its own step and shows the one in next.
        step.GOTIT();
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        // The completion panel is turned on by hand so the second Help can show that it is reset.
        done.SetActive(true);
        menu.TutorialDone();
        Assert.False(menu.helpPanel.activeSelf);
        Assert.True(menu.upperBar.activeSelf);

        // Each Help restarts from the first step and hides the completion panel, whatever state
        // the last run ended in.
        menu.Help();
        Assert.True(first.activeSelf);
        Assert.False(done.activeSelf);
        // Skipping closes the tutorial the same way finishing it does.
        menu.SkipTutorial();
        Assert.False(menu.helpPanel.activeSelf);
        Assert.True(menu.upperBar.activeSelf);
    }

    [Fact]
    public void QuitDialogOpensClosesQuitsAndLinksTheDeveloper()
    {
        OpenMenu();
        // Quit and No toggle the Exit bool on both bars together.
        menu.Quit();
        Assert.True(menu.exitPanel.activeSelf);
        Assert.True(Exit(menu.buttonsBar) && Exit(menu.otherButtons));
        menu.No();
        Assert.False(menu.exitPanel.activeSelf);
        Assert.False(Exit(menu.buttonsBar) || Exit(menu.otherButtons));
        menu.Quit();
        // More closes the dialog and opens the developer page; quitting is requested only by Yes.
        menu.More();
        Assert.False(menu.exitPanel.activeSelf);
        Assert.Contains("developer?id=", Application.openedURL);
        Assert.False(Application.quitRequested);
        menu.Yes();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        OpenMenu();
        // Keyed by method-group delegates; each handler is called in turn and the last opened URL
        // must end with its expected path.
        var links = new Dictionary<System.Action, string>
        {
            { menu.Rate, "details?id=com.example.commando.shooter" },
            { menu.GunShot, "details?id=com.example.gunshot" },
            { menu.MomFight, "details?id=com.example.momfight" },
            { menu.WaterSlide, "details?id=com.example.waterslide" },
            { menu.PrivacyPolicy, "studio-site.example/about/" },
        };
        foreach (var link in links)
        {
            link.Key();
            Assert.EndsWith(link.Value, Application.openedURL);
        }
    }

    [Fact]
    public void ShareStartsAChooserWithSubjectAndLink()
    {
        OpenMenu();
        menu.Share();
        // A frame is run before checking, so the share intent may be built after Share returns.
        Host.Frame(0.05f);
        // The current activity records its calls: exactly one startActivity, whose argument is a
        // chooser built from the intent and the "Share Via" title.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var start = Assert.Single(activity.calls);
        Assert.Equal("startActivity", start.Key);
        var chooser = (AndroidJavaObject)start.Value[0];
        Assert.Equal("createChooser", chooser.className);
        Assert.Equal("Share Via", chooser.args[1]);
        var intent = (AndroidJavaObject)chooser.args[0];
        // The intent must be a send action carrying a subject and text; the text only has to end
        // with the game's store id.
        Assert.Contains(intent.calls, c => c.Key == "setAction" && (string)c.Value[0] == "ACTION_SEND");
        Assert.Contains(intent.calls, c => c.Key == "putExtra" && (string)c.Value[0] == "EXTRA_SUBJECT" && (string)c.Value[1] == "Best Commando Shooting Game");
        Assert.Contains(intent.calls, c => c.Key == "putExtra" && (string)c.Value[0] == "EXTRA_TEXT" && ((string)c.Value[1]).EndsWith("id=com.example.commando.shooter"));
    }

    [Fact]
    public void PistolGiftFollowsTheVideoOutcome()
    {
        OpenMenu();
        // With no ad video ready, GetPistol shows the no-ads panel and grants nothing.
        menu.GetPistol();
        Assert.True(menu.noadsLoadedPanel.activeSelf);
        menu.OkNoADloaded();
        Assert.False(menu.noadsLoadedPanel.activeSelf);

        // A skipped video shows its own panel and leaves Pistol at 0.
        Advertisement.readyVideo = ShowResult.Skipped;
        menu.GetPistol();
        Assert.True(menu.skippedADPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Pistol"));
        menu.SkippedADPanel();
        Assert.False(menu.skippedADPanel.activeSelf);

        // A finished video grants the pistol, shows the congratulations panel and hides the gift
        // button.
        Advertisement.readyVideo = ShowResult.Finished;
        menu.GetPistol();
        Assert.Equal(1, PlayerPrefs.GetInt("Pistol"));
        Assert.True(menu.congraPanel.activeSelf);
        Assert.False(menu.giftBtn.activeSelf);
        menu.GetPistolDone();
        Assert.False(menu.congraPanel.activeSelf);
    }

    [Fact]
    public void PistolGiftFallsBackToHeyzap()
    {
        OpenMenu();
        // No Advertisement video is ready here, so the HZIncentivizedAd path is used: being
        // available is not enough, the pistol is granted only once watched is true.
        Heyzap.HZIncentivizedAd.available = true;
        menu.GetPistol();
        Assert.Equal(0, PlayerPrefs.GetInt("Pistol"));
        Heyzap.HZIncentivizedAd.watched = true;
        menu.GetPistol();
        Assert.Equal(1, PlayerPrefs.GetInt("Pistol"));
        Assert.True(menu.congraPanel.activeSelf);
    }
}
