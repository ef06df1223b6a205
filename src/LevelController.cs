/*
 * Runs the level-select screen. Awake caches the numbered level buttons, the flare and the panels.
 * Start restores score, level, volume and name from PlayerPrefs, unlocks buttons up to the saved
 * progress and moves the flare onto the next level's button. Picking a level calls LoadLevel,
 * which chooses a briefing, records levelSelected and starts TypeText to type the briefing out
 * letter by letter. TryOther backs out of the briefing, while LetsPlay stops the typing and starts
 * Load. Load shares its AsyncOperation through asyn with Update, which fills the progress bar once
 * levelFlag is raised.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Its integer parameter Move is set to 1 when a briefing opens, to -1 when it is dismissed and
    /// to 2 when play starts.
    /// </summary>
    public Animator missionAnim;

    //Take the missions description player have to complete
    string missionDescription;

    //different texts
    Text missionDescriptionText;

    //Progress bar for the loading
    private AsyncOperation asyn;
    /// <summary>
    /// Highlight that Start places on the button for the next level to play.
    /// </summary>
    RectTransform flare;
    string playerName;
    /// <summary>
    /// Raised only by LetsPlay; it gates Update's progress display, which reads asyn and so must
    /// not run before Load has assigned it.
    /// </summary>
    bool levelFlag = false;

    GameObject loading;
    GameObject progressBar;
    GameObject missionBG;
    GameObject percentage;
    GameObject UnlockLevels;

    /// <summary>
    /// Static, so the chosen index stays readable after this scene is unloaded; it holds the raw
    /// LoadLevel argument, which is 0 to 11 for the briefings defined here.
    /// </summary>
    public static int levelSelected;

    /// <summary>
    /// Buttons for levels 2 to 12, looked up in Awake by their object names; unlocking only ever
    /// switches interactable on, never off.
    /// </summary>
    Button Level2;
    Button Level3;
    Button Level4;
    Button Level5;
    Button Level6;
    Button Level7;
    Button Level8;
    Button Level9;
    Button Level10;
    Button Level11;
    Button Level12;

    int progress = 0;

    public Text score;
    public Text currentLevel;
    // Use this for initialization
    void Start()
    {
        ADManager.HideAllADS();
        ADManager.ShowBanner(8);
        LevelTextUpdate();
        // GetInt returns 0 for a key never saved, so a fresh install shows $0 here.
        score.text = "$" + PlayerPrefs.GetInt("Score");
        // The display adds one to the stored value: a stored 0 shows 1 and a stored 4 shows 5.
        currentLevel.text = (PlayerPrefs.GetInt("CurrentLevel") + 1).ToString();
        // The name is uppercased and given a trailing comma and space so it can prefix every
        // briefing; the fallback name COMMANDO becomes "COMMANDO, ".
        playerName = PlayerPrefs.GetString("Name").ToUpper() + ", ";
        //Get that Mission BG image
        missionBG.gameObject.SetActive(false);

        //Load reference to the text component
        missionDescriptionText = GameObject.Find("Description").GetComponent<Text>();
        levelFlag = false;

        //Getting loadingBar from the scene
        loading = GameObject.Find("Loading");
        progressBar = GameObject.Find("LoadingFiller");
        percentage = GameObject.Find("Percentage");
        // Loading is looked up before it is hidden because GameObject.Find returns only active
        // objects; LetsPlay later re-enables it through this cached reference.
        loading.gameObject.SetActive(false);

        // Only the sound volume is reapplied here, and timeScale is reset so the menu runs at
        // normal speed whatever a previous scene left.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");
        Time.timeScale = 1;
        //Updating Locked Levels
        UpdateLevels();
        // Finds the button named after the next level and copies its anchored position. With
        // CurrentLevel 2, the name searched is "3", so the flare sits on that button.
        flare.anchoredPosition = new Vector2(GameObject.Find((PlayerPrefs.GetInt("CurrentLevel") + 1) + "").GetComponent<RectTransform>().anchoredPosition.x, GameObject.Find((PlayerPrefs.GetInt("CurrentLevel") + 1) + "").GetComponent<RectTransform>().anchoredPosition.y);
    }

    /// <summary>
    /// Takes a level index: 0 to 11 each pick a briefing prefixed by playerName, and any other
    /// value keeps the previous missionDescription. It also records levelSelected and shows
    /// UnlockLevels unless LevelUnlocked is 1.
    /// </summary>
    public void LoadLevel(int levelToLoad)
    {
        ADManager.HideBanner();
        //Fading in
        missionAnim.SetInteger("Move", 1);

        //Checking what mission is chosen
        if (levelToLoad == 0)
        {
            missionDescription = playerName + "TERRORISTS HAVE HELD HOSTAGES AT THE ROOFTOP OF THE BANK. THEY ARE DEMANDING FOR THE RELEASE OF A DANGEROUS WAR CRIMINAL. KILL THEM AND TAKE THE HOSTAGES OUT OF THEIR CUSTODY.";
        }
        if (levelToLoad == 1)
        {
            missionDescription = playerName + "BANK ROBBERS HAVE HELD PEOPLE HOSTAGES; THEY WANT A FREE GETAWAY AGAINST THE LIVES OF THE HOSTAGES. WIPE THEIR EXISTENCE OFF EARTH.";
        }
        if (levelToLoad == 2)
        {
            missionDescription = playerName + "TERRORISTS HAVE TAKEN CONTROL OF THE BLOCK, INFILTRATE AND GET THE PEOPLE OUT THEIR CUSTODY TO SAFETY.";
        }
        if (levelToLoad == 3)
        {
            missionDescription = playerName + "A STREET MOB IS MESSING WITH THE SYSTEM AND THE POLICE HAVE FAILED TO STOP THEM FROM HURTING THE PEOPLE. GET IN AND TAKE THE COMMAND BACK";
        }
        if (levelToLoad == 4)
        {
            missionDescription = playerName + "AN ARM DEAL GONE WRONG AND THE TERRORIST GROUPS ARE USING THE HOSTAGES AS SHIELD WHILE EXCHANGING BULLETS. CLEAN UP THIS MESS";
        }
        if (levelToLoad == 5)
        {
            missionDescription = playerName + "CITY COUNCIL HAS BEEN ATTACKED THEY HAVE TAKEN MEMBERS OF THE COUNCIL AS HOSTAGES, GO FIND AND KILL THE ANARCHISTS";
        }
        if (levelToLoad == 6)
        {
            missionDescription = playerName + "PRISONERS HAVE BROKEN OUT AND DESTROYING THE PEACE OF CITY, KILL THEM BEFORE THE ENTER INTO POPULATED AREA OF CITY";
        }
        if (levelToLoad == 7)
        {
            missionDescription = playerName + "RESIDENTS OF SECOND STREET HAS BEEN ATTACKED, SAVE THEM FROM THE TERRORISTS AND DON’T LET THEM KILL ANYBODY";
        }
        if (levelToLoad == 8)
        {
            missionDescription = playerName + "A GROUP OF KIDNAPPERS HAS KIDNAPPED A WHOLE FAMILY & DEMANDING FOR BIG BUCKS. FIND THEM AND KILL THEM";
        }
        if (levelToLoad == 9)
        {
            missionDescription = playerName + "KILLERS ARE SPREADING THEIR TERRITORY AND HURTING PEOPLE MORE THAN EVER BEFORE. GET INTO YOU BATTLE FORM AND ELIMINATE THEM ALL";
        }
        if (levelToLoad == 10)
        {
            missionDescription = playerName + "CRIMINALS ARE OUT OF CONTROL; TEACH THEM A LESSON BY KILLING THEM. GIVE THE PEOPLE SOME RELIEF";
        }
        if (levelToLoad == 11)
        {
            missionDescription = playerName + "STREETS HAVE BECOME THE BRUTAL BATTLE ZONES, CLEAR AND MAKE THE LIVES OF CIVILIANS EASY";
        }

        // TypeText appends to whatever Description already shows, so that text must be empty
        // first; TryOther and LetsPlay clear it.
        StartCoroutine(TypeText());

        levelSelected = levelToLoad;

        // A LevelUnlocked value of 1 hides UnlockLevels; any other value, including the default 0,
        // shows it.
        if (PlayerPrefs.GetInt("LevelUnlocked") == 1)
        {
            UnlockLevels.gameObject.SetActive(false);
        }

        else
        {
            UnlockLevels.SetActive(true);
        }
    }



    /// <summary>
    /// Waits one second before showing missionBG and another second before typing, then appends one
    /// letter at a time with a click from Description's AudioSource. Each letter costs one frame
    /// plus 0.05 s, so a 100-character briefing takes a little over 5 s.
    /// </summary>
    IEnumerator TypeText()
    {
        yield return new WaitForSeconds(1f);
        missionBG.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);
        //Go through each letter and add each letter
        foreach (char letter in missionDescription.ToCharArray())
        {
            missionDescriptionText.text += letter;
             missionDescriptionText.transform.gameObject.GetComponent<AudioSource>().PlayOneShot(missionDescriptionText.transform.gameObject.GetComponent<AudioSource>().clip);
            yield return 0;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Dismisses the briefing. StopAllCoroutines halts typing mid-string, and clearing Description
    /// lets the next LoadLevel type from empty.
    /// </summary>
    public void TryOther()
    {
        ADManager.ShowBanner(8);
        missionAnim.SetInteger("Move", -1);
        GameObject.Find("Description").GetComponent<Text>().text = string.Empty;
        StopAllCoroutines();
        missionBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Typing is stopped before Load begins, because StopAllCoroutines would also end Load. Update
    /// first sees levelFlag only after this method returns, and by then StartCoroutine has run Load
    /// up to its first yield and assigned asyn.
    /// </summary>
    public void LetsPlay()
    {
        ADManager.showInterstitial = true;
        ADManager.HideBanner();
        missionAnim.SetInteger("Move", 2);
        StopAllCoroutines();
        loading.gameObject.SetActive(true);
        levelFlag = true;
        StopCoroutine(TypeText());
        StartCoroutine(Load());
        GameObject.Find("Description").GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Loads the scene after this one in build order whatever level was chosen; only levelSelected
    /// records the choice. Yielding the operation keeps the coroutine waiting until loading
    /// completes.
    /// </summary>
    IEnumerator Load()
    {
        //load Scene asynchronously
        asyn = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        yield return asyn;
    }

    /// <summary>
    /// Runs before Start, so every cached reference exists when Start uses missionBG, the buttons
    /// and the flare. The objects must be active at this point, since GameObject.Find skips
    /// inactive ones, and the buttons are matched by the names "2" to "12".
    /// </summary>
    void Awake()
    {
        missionBG = GameObject.Find("MissionBG");

        Level2 = GameObject.Find("2").GetComponent<Button>();
        Level3 = GameObject.Find("3").GetComponent<Button>();
        Level4 = GameObject.Find("4").GetComponent<Button>();
        Level5 = GameObject.Find("5").GetComponent<Button>();
        Level6 = GameObject.Find("6").GetComponent<Button>();
        Level7 = GameObject.Find("7").GetComponent<Button>();
        Level8 = GameObject.Find("8").GetComponent<Button>();
        Level9 = GameObject.Find("9").GetComponent<Button>();
        Level10 = GameObject.Find("10").GetComponent<Button>();
        Level11 = GameObject.Find("11").GetComponent<Button>();
        Level12 = GameObject.Find("12").GetComponent<Button>();
        flare = GameObject.Find("Flare").GetComponent<RectTransform>();
        UnlockLevels = GameObject.Find("UnlockLevels");

    }

    void LevelTextUpdate()
    {
        currentLevel.text = (PlayerPrefs.GetInt("CurrentLevel") + 1).ToString();
    }

    /// <summary>
    /// Calls ADManager.BackPress, then loads the previous scene in build order; Update does the
    /// same when Escape is pressed.
    /// </summary>
    public void Back()
    {
        ADManager.BackPress();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        
    }

    /// <summary>
    /// Unlocks buttons from the saved CurrentLevel. Values 1 to 10 enable Level2 up to the button
    /// one past the value, so 3 enables Level2 to Level4, while 11 and 12 both enable all eleven
    /// buttons. Zero, negative and larger values change nothing and leave the buttons as set in the
    /// scene.
    /// </summary>
    void UpdateLevels()
    {
        if (PlayerPrefs.GetInt("CurrentLevel") == 1)
        {
            Level2.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 2)
        {
            Level2.interactable = true;
            Level3.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 3)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 4)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 5)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 6)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 7)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 8)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 9)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 10)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;
            Level11.interactable = true;

        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 11)
        {

            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;
            Level11.interactable = true;
            Level12.interactable = true;
        }

        if (PlayerPrefs.GetInt("CurrentLevel") == 12)
        {
            Level2.interactable = true;
            Level3.interactable = true;
            Level4.interactable = true;
            Level5.interactable = true;
            Level6.interactable = true;
            Level7.interactable = true;
            Level8.interactable = true;
            Level9.interactable = true;
            Level10.interactable = true;
            Level11.interactable = true;
            Level12.interactable = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (levelFlag)
        {
            // asyn.progress rises from 0 toward 1; a value of 0.456 becomes 45.6, and the int cast
            // truncates it so the text shows 45% Done.
            progressBar.GetComponent<Image>().fillAmount = asyn.progress;
            percentage.GetComponent<Text>().text = (int)(asyn.progress * 100) + "% Done.";
        }

        // Time scale is forced back to 1 every frame, which overrides any pause set elsewhere
        // while this scene runs.
        Time.timeScale = 1f;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ADManager.BackPress();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}
