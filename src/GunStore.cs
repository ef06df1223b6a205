/*
 * Drives the weapon and bonus store. Awake finds the buy buttons, tabs and labels by name and
 * shows a banner. Start previews the AK47 and shows the next level number. Update copies the saved
 * "Score" to the screen and turns each item whose PlayerPrefs flag is 1 into a disabled "OWNED"
 * button. The buy methods check the saved Score against a price, deduct it and set the item's
 * flag, or show a warning. Get500Coins plays a rewarded video and routes a completed view to
 * HandleShowResult, which adds coins, while the panel-closing handlers bring the banner back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GunStore : MonoBehaviour
{

    /// <summary>
    /// Stat bars; each weapon preview writes a fillAmount from 0 to 1 into them.
    /// </summary>
    public Image Accuracy;
    public Image Damege;
    public Image FireRate;
    public Image FireRange;
    public Image ZoomRange;

    /// <summary>
    /// Buy buttons whose child Text Update replaces with "OWNED" once the matching flag is saved.
    /// </summary>
    Button statusAK47,statusSniper,statusShotgun,statusBullets,statusArmour,statusGrenade;

    /// <summary>
    /// Weapon tabs; the previewed one gets the highlight colour and the other two are reset to
    /// white.
    /// </summary>
    GameObject btnAK47, btnSniper, btnShotgun;

    Text txtScore;

    public GameObject CongraPanel, WarningPanel, adCongr, noADAvailble, skippedADPanel, itemPanel;
    Text level;

    void Awake()
    {

        ADManager.ShowBanner(8);

        level = GameObject.Find("levelTxt").GetComponent<Text>();

        statusAK47 = GameObject.Find("BuyAK47").GetComponent<Button>();
        statusShotgun = GameObject.Find("BuyShotgun").GetComponent<Button>();
        statusSniper = GameObject.Find("BuySniper").GetComponent<Button>();
        statusBullets = GameObject.Find("BuyBullets").GetComponent<Button>();
        statusArmour = GameObject.Find("BuyArmour").GetComponent<Button>();
        statusGrenade = GameObject.Find("BuyGrenade").GetComponent<Button>();

        
        btnShotgun = GameObject.Find("SHOTGUN");
        btnSniper = GameObject.Find("SNIPER");
        btnAK47 = GameObject.Find("AK47");

        txtScore = GameObject.Find("txtScore").GetComponent<Text>();

        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
    }

    // Use this for initialization
    void Start ()
    {
        // Calling the AK47 preview here means the bars and tab colours already show a selection
        // when the store opens.
        AK47Selected();

        // The saved level is an index and is displayed plus one, so a stored 0 shows as "1".
        level.text = (PlayerPrefs.GetInt("CurrentLevel")+1).ToString();

        CongraPanel.gameObject.SetActive(false);
        WarningPanel.gameObject.SetActive(false);
        itemPanel.gameObject.SetActive(false);
    }



    // Update is called once per frame
    void Update ()
    {
        txtScore.text = "$" + PlayerPrefs.GetInt("Score");

        // A missing key reads as 0, so an item stays buyable until its flag is written as 1.
        if (PlayerPrefs.GetInt("AK47") == 1)
        {
            statusAK47.GetComponentInChildren<Text>().text = "OWNED";
            statusAK47.interactable = false;
        }


        if (PlayerPrefs.GetInt("Sniper") == 1)
        {
            statusSniper.GetComponentInChildren<Text>().text = "OWNED";
            statusSniper.interactable = false;
        }

        if (PlayerPrefs.GetInt("Shotgun") == 1)
        {
            statusShotgun.GetComponentInChildren<Text>().text = "OWNED";
            statusShotgun.interactable = false;
        }

        if (PlayerPrefs.GetInt("GrenadePurchased") == 1)
        {
            statusGrenade.GetComponentInChildren<Text>().text = "OWNED";
            statusGrenade.interactable = false;
        }
        if (PlayerPrefs.GetInt("ArmourPurchased") == 1)
        {
            statusArmour.GetComponentInChildren<Text>().text = "OWNED";
            statusArmour.interactable = false;
        }
        if (PlayerPrefs.GetInt("AmmoPurchased") == 1)
        {
            statusBullets.GetComponentInChildren<Text>().text = "OWNED";
            statusBullets.interactable = false;
        }


        // Set every frame so the store runs at normal speed even if the previous scene froze time.
        Time.timeScale = 1f;

        // Escape goes one build index back, so a store at build index 2 loads scene 1.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ADManager.BackPress();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }

    }

    public void AK47Selected()
    {
        // Display-only values; nothing in this class reads the bars back for gameplay.
        Accuracy.fillAmount = 0.5f;
        Damege.fillAmount = 0.75f;
        FireRate.fillAmount = 0.75f;
        FireRange.fillAmount = 0.7f;
        ZoomRange.fillAmount = 0.33f;

        btnAK47.GetComponent<Image>().color = new Color32(188, 120, 0, 255);
        btnShotgun.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void SHOTGUNSelected()
    {
        Accuracy.fillAmount = 0.4f;
        Damege.fillAmount = 0.6f;
        FireRate.fillAmount = 0.35f;
        FireRange.fillAmount = 0.4f;
        ZoomRange.fillAmount = 0.17f;

        btnShotgun.GetComponent<Image>().color = new Color32(188, 120, 0, 255);
        btnAK47.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        btnSniper.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void SNIPERSelected()
    {
        Accuracy.fillAmount = 1f;
        Damege.fillAmount = 1f;
        FireRate.fillAmount = 0.01f;
        FireRange.fillAmount = 1f;
        ZoomRange.fillAmount = 0.95f;

        btnSniper.GetComponent<Image>().color = new Color32(188, 120, 0, 255);
        btnShotgun.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        btnAK47.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }


    //PURCHASE BONUSES
    public void buyBullets()
    {
        ADManager.HideBanner();

        // Every bonus costs 1000: a Score of 1200 becomes 200 and sets the flag, while 999 shows
        // the warning and changes nothing.
        if (PlayerPrefs.GetInt("Score") >= 1000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1000);
            // The button only switches to "OWNED" on the next Update, because this method changes
            // only the saved flag.
            PlayerPrefs.SetInt("AmmoPurchased", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            // The label is looked up right after WarningPanel is activated, because
            // GameObject.Find returns only active objects.
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";
            

        }
    }

    public void buyArmour()
    {
        ADManager.HideBanner();

        if (PlayerPrefs.GetInt("Score") >= 1000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1000);
            PlayerPrefs.SetInt("ArmourPurchased", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";


        }

    }

    public void buyGrenade()
    {
        ADManager.HideBanner();

        if (PlayerPrefs.GetInt("Score") >= 1000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1000);
            PlayerPrefs.SetInt("GrenadePurchased", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";


        }

    }

    //PURCHASE GUNS
    public void buyAK47()
    {
        ADManager.HideBanner();

        // Weapons cost 1500 here, 2000 for the shotgun and 2500 for the sniper, each following the
        // bonus pattern.
        if (PlayerPrefs.GetInt("Score") >= 1500)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 1500);
            PlayerPrefs.SetInt("AK47", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";


        }
    }

    public void buyShotGun()
    {
        ADManager.HideBanner();

        if (PlayerPrefs.GetInt("Score") >= 2000)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 2000);
            PlayerPrefs.SetInt("Shotgun", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";


        }

    }

    public void buySniper()
    {
        ADManager.HideBanner();

        if (PlayerPrefs.GetInt("Score") >= 2500)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 2500);
            PlayerPrefs.SetInt("Sniper", 1);
            CongraPanel.gameObject.SetActive(true);
        }
        else
        {
            WarningPanel.gameObject.SetActive(true);
            GameObject.Find("txtCurrentScore").GetComponent<Text>().text = "YOU HAVE <color=red>$" + PlayerPrefs.GetInt("Score") + "</color> COINS";


        }

    }

    public void Back()
    {
        ADManager.BackPress();

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void ProceedNext()
    {
        // Moves one build index forward, the mirror of Back.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }


    public void CongDone()
    {
        ADManager.ShowBanner(8);
        CongraPanel.gameObject.SetActive(false);

    }

    public void WarnCancel()
    {
        ADManager.ShowBanner(8);
        WarningPanel.gameObject.SetActive(false);

    }

    public void BuyMore()
    {
    }

    public void CongraPanelDone()
    {
        ADManager.ShowBanner(8);
        CongraPanel.gameObject.SetActive(false);

    }

    public void Get500Coins()
    {
        // Requests an incentivized ad before the checks, so one may be ready on a later call even
        // if none is available now.
        Heyzap.HZIncentivizedAd.Fetch();

        // Either ad grants the reward only for a finished view: Unity Ads through HandleShowResult,
        // Heyzap through its display listener.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            // Unity Ads passes the outcome to HandleShowResult when the video closes.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
        else if(Heyzap.HZIncentivizedAd.IsAvailable())
        {
            // Only the "incentivized_result_complete" state is turned into a finished result; any
            // other state grants nothing.
            Heyzap.HZIncentivizedAd.SetDisplayListener((state, tag) =>
            {
                if (state == "incentivized_result_complete")
                {
                    HandleShowResult(ShowResult.Finished);
                }
            });
            Heyzap.HZIncentivizedAd.Show();
            ADManager.HideBanner();
        }

        else
        {
            ADManager.HideBanner();
            noADAvailble.gameObject.SetActive(true);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ADManager.HideBanner();
                // A finished view adds 500 to the saved Score, so 300 becomes 800.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 500);
                adCongr.gameObject.SetActive(true);
                break;

            case ShowResult.Skipped:
                // A skipped view only shows the notice panel and gives no coins.
                skippedADPanel.gameObject.SetActive(true);
                break;

            case ShowResult.Failed:
                // A failed view only logs an error; no panel is shown.
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void CongrDone()
    {
        ADManager.ShowBanner(8);
        adCongr.gameObject.SetActive(false);
    }

    public void NoADOK()
    {
        ADManager.ShowBanner(8);
        noADAvailble.gameObject.SetActive(false);
    }

    public void SkippedAD()
    {
        // Unlike the other close handlers, this one does not show the banner again.
        skippedADPanel.gameObject.SetActive(false);
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
}
