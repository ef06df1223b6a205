/*
 * Runs the main menu. Awake caches the music AudioSource, the skybox and the RemoveADS object, and
 * Start either seeds first-run PlayerPrefs or applies the saved volumes, then shows the name
 * prompt until a name is stored. Buttons open and close the exit, settings and help panels,
 * setting the Exit and InfoDone animator flags on the button bars in matching pairs. GetPistol
 * shows a rewarded video, and its result reaches HandleShowResult, which stores Pistol and hides
 * the gift button. Update repaints the score, spins the skybox and shows RemoveADS unless its flag
 * is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class StartScene : MonoBehaviour
{
    public Slider musicSlider;
    public Slider soundSlider;

    AudioSource musicController;

    public GameObject buttonsBar;
    public GameObject otherButtons;
    public GameObject playerInfo;
    public GameObject congraPanel;
    public GameObject skippedADPanel;
    public GameObject giftBtn;
    public GameObject helpPanel;
    public GameObject noadsLoadedPanel;
    public GameObject exitPanel;
    public GameObject settingPanel;
    public GameObject upperBar;

    Material skybox;
    GameObject removeADS;

    /// <summary>
    /// Subject and text that ShareAndroidText places in the Android share intent.
    /// </summary>
    string subject = "Best Commando Shooting Game";
    string body = "https://play.google.com/store/apps/details?id=com.example.commando.shooter";

    public Text score;
    public Text currentLevel;
    /// <summary>
    /// The lookups run while the objects are active, since GameObject.Find skips inactive ones.
    /// RemoveADS is cached because Update may deactivate it, after which Find could no longer
    /// return it.
    /// </summary>
    void Awake()
    {
        musicController = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        skybox = RenderSettings.skybox;
        removeADS = GameObject.Find("RemoveADS");
    }

    void Start()
    {
        ADManager.HideAllADS();
        ADManager.HideBanner();
        currentLevel.text = (PlayerPrefs.GetInt("CurrentLevel") + 1).ToString();
        playerInfo.gameObject.SetActive(false);
        // A SettingFlag of 0 marks a first run: Score starts at 500, both volumes start at 1.0,
        // and the flag is set so that later runs take the else branch. On the first run the music
        // source and the listener keep their current volume.
        if (PlayerPrefs.GetInt("SettingFlag") == 0)
        {
            PlayerPrefs.SetInt("Score", 500);
            PlayerPrefs.SetFloat("MusicVol", 1.0f);
            PlayerPrefs.SetFloat("SoundVol", 1.0f);
            PlayerPrefs.SetInt("SettingFlag", 1);
        }

        else
        {
            musicController.volume = PlayerPrefs.GetFloat("MusicVol");
            AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        }

        // An earned pistol hides the gift button, so the gift is not offered again.
        if (PlayerPrefs.GetInt("Pistol") == 1)
        {
            giftBtn.gameObject.SetActive(false);
        }

        // GetString returns an empty string for a missing key, so the prompt keeps appearing until
        // SaveName or CancelPlayerInfoBtn stores a name.
        if (PlayerPrefs.GetString("Name") != string.Empty)
        {
            upperBar.GetComponent<Animator>().SetBool("InfoDone", true);
            otherButtons.GetComponent<Animator>().SetBool("InfoDone", true);
            buttonsBar.GetComponent<Animator>().SetBool("InfoDone", true);
            playerInfo.gameObject.SetActive(false);
        }
        else
        {
            playerInfo.gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Score is read every frame, so a reward stored during the scene shows without a reload.
        score.text = "$" + PlayerPrefs.GetInt("Score");
        Time.timeScale = 1f;
        // The skybox turns 2 degrees per second of play time; after 30 s, _Rotation is 60.
        skybox.SetFloat("_Rotation", Time.time * 2f);
        // Checked every frame, so setting RemoveADS to 1 hides the button without a scene reload.
        if (PlayerPrefs.GetInt("RemoveADS") == 1)
        {
            removeADS.gameObject.SetActive(false);
        }
        else
        {
            removeADS.gameObject.SetActive(true);
        }
    }
    public void Share()
    {
        StartCoroutine(ShareAndroidText());
    }

    /// <summary>
    /// Opens the exit confirmation; No hides it and lowers the same Exit flags, while Yes quits the
    /// application.
    /// </summary>
    public void Quit()
    {
        ADManager.BackPress();
        ADManager.ShowBanner(8);
        exitPanel.gameObject.SetActive(true);
        otherButtons.GetComponent<Animator>().SetBool("Exit", true);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", true);
    }
    public void Play()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    /// <summary>
    /// Closes the exit panel and resets the Exit flags, so the menu is back in its normal state
    /// when the player returns from the store page.
    /// </summary>
    public void More()
    {
        ADManager.HideAllADS();
        ADManager.HideBanner();
        exitPanel.gameObject.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
        exitPanel.gameObject.SetActive(false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);
        otherButtons.GetComponent<Animator>().SetBool("Exit", false);
    }
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commando.shooter");
    }
    public void Help()
    {
        upperBar.gameObject.SetActive(false);
        helpPanel.gameObject.SetActive(true);
    }
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        ADManager.HideBanner();
        exitPanel.gameObject.SetActive(false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);
        otherButtons.GetComponent<Animator>().SetBool("Exit", false);
    }

    /// <summary>
    /// The sliders start from the stored volumes; MusicVolumeChange and SoundVolumeChange apply
    /// slider values directly without storing them.
    /// </summary>
    public void Setting()
    {
        ADManager.ShowBanner(8);
        settingPanel.gameObject.SetActive(true);
        musicSlider.value = PlayerPrefs.GetFloat("MusicVol");
        soundSlider.value = PlayerPrefs.GetFloat("SoundVol");
        buttonsBar.GetComponent<Animator>().SetBool("Exit", true);
        otherButtons.GetComponent<Animator>().SetBool("Exit", true);
    }
    /// <summary>
    /// Stores both slider values, applies them by reading them back, and calls PlayerPrefs.Save so
    /// they are written to disk at once.
    /// </summary>
    public void OK()
    {
        ADManager.HideBanner();
        settingPanel.gameObject.SetActive(false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);
        otherButtons.GetComponent<Animator>().SetBool("Exit", false);

        PlayerPrefs.SetFloat("MusicVol", musicSlider.value);
        PlayerPrefs.SetFloat("SoundVol", soundSlider.value);

        musicController.volume = PlayerPrefs.GetFloat("MusicVol");
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

        PlayerPrefs.Save();
    }
    /// <summary>
    /// Hides the panel without writing PlayerPrefs, so the stored volumes stay as they were.
    /// </summary>
    public void Cancel()
    {
        ADManager.HideBanner();
        settingPanel.gameObject.SetActive(false);
        buttonsBar.GetComponent<Animator>().SetBool("Exit", false);
        otherButtons.GetComponent<Animator>().SetBool("Exit", false);
    }

    public void GetPistol()
    {
        // As in GunStore.Get500Coins: Heyzap is the fallback when no Unity Ads video is ready, and
        // its display listener gives the pistol for a finished ad only.
        Heyzap.HZIncentivizedAd.Fetch();
        // Unity Ads is tried first; its callback reports Finished, Skipped or Failed to
        // HandleShowResult.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
        else if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.SetDisplayListener((state, tag) =>
            {
                if (state == "incentivized_result_complete")
                {
                    HandleShowResult(ShowResult.Finished);
                }
            });
            Heyzap.HZIncentivizedAd.Show();
        }
        else
        {
            // With neither network ready, the player sees a panel that OkNoADloaded closes.
            noadsLoadedPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shared by both ad paths; Skipped opens a panel that SkippedADPanel closes, and Failed only
    /// logs.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        // Only a finished video gives the pistol.
        switch (result)
        {
            case ShowResult.Finished:
                // This is the same Pistol key that Start and WeaponHandler check for the value 1.
                PlayerPrefs.SetInt("Pistol", 1);
                congraPanel.gameObject.SetActive(true);
                giftBtn.gameObject.SetActive(false);
                break;

            case ShowResult.Skipped:
                skippedADPanel.gameObject.SetActive(true);
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void OkNoADloaded()
    {
        noadsLoadedPanel.gameObject.SetActive(false);
    }

    public void GetPistolDone()
    {
        congraPanel.gameObject.SetActive(false);
    }

    public void SkippedADPanel()
    {
        skippedADPanel.gameObject.SetActive(false);
    }

    public void TutorialDone()
    {
        upperBar.gameObject.SetActive(true);
        helpPanel.gameObject.SetActive(false);
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://studio-site.example/about/");
    }

    public void MusicVolumeChange()
    {
        musicController.volume = musicSlider.value;
    }

    public void SoundVolumeChange()
    {
        AudioListener.volume = soundSlider.value;
    }

    public void SkipTutorial()
    {
        upperBar.gameObject.SetActive(true);
        helpPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds an Android ACTION_SEND intent of type text/plain carrying subject and body, wraps it
    /// in a chooser titled Share Via and starts it from Unity's current activity. AndroidJavaClass
    /// works only in an Android player.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();
        //Create intent for action send
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        // Get Current Activity
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // Start Activity
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    public void GunShot()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gunshot");
    }

    public void MomFight()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.momfight");
    }

    public void WaterSlide()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.waterslide");
    }

    /// <summary>
    /// Stores the text of the first InputField that FindObjectOfType returns. An empty entry stores
    /// an empty name, so the prompt appears again on the next Start.
    /// </summary>
    public void SaveName()
    {
        upperBar.GetComponent<Animator>().SetBool("InfoDone", true);
        buttonsBar.GetComponent<Animator>().SetBool("InfoDone", true);
        otherButtons.GetComponent<Animator>().SetBool("InfoDone", true);
        PlayerPrefs.SetString("Name", FindObjectOfType<InputField>().text);
        playerInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the same animator flags as SaveName but stores the fallback name COMMANDO, which
    /// LevelController uses as the briefing prefix.
    /// </summary>
    public void CancelPlayerInfoBtn()
    {
        upperBar.GetComponent<Animator>().SetBool("InfoDone", true);
        otherButtons.GetComponent<Animator>().SetBool("InfoDone", true);
        buttonsBar.GetComponent<Animator>().SetBool("InfoDone", true);
        PlayerPrefs.SetString("Name", "COMMANDO");
        playerInfo.gameObject.SetActive(false);
    }
}
