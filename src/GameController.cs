/*
 * Runs one level of play. Awake looks up the HUD texts and panels by name and collects the objects
 * tagged "Rescuers" with their child Animators. Start activates the chosen entry of Levels, fills
 * the total from objects tagged "Flesh", hides the panels and resets the static flags and time
 * scale. Update starts the fail coroutine when FailerFlag is set or fewer than two rescuers
 * remain, and the clear coroutine when no EnemiesCounter remains. Both coroutines share adCounter,
 * so their guarded ad calls and level progress run only for the first one that finishes waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Recounted every frame from live EnemiesCounter components; zero or less starts the clear
    /// coroutine.
    /// </summary>
    int enemiesLength;
    int rescuerLength;
    /// <summary>
    /// Static, so it outlives a scene load; Start sets it back to false, and while it is true
    /// Update starts the fail coroutine.
    /// </summary>
    public static bool FailerFlag = false;

    int temprescuerLength;
    Text txtEnemiesLeft, txtEnemiesTotal;
    GameObject pausePanel, clearPanel, failPanel, pauseBtn, alertPanel, updateitemsStore, reviewPanel;
    GameObject enemies;

    /// <summary>
    /// Index-aligned with tempRefuges: entry i is the Animator found under tempRefuges[i] in Awake.
    /// </summary>
    Animator[] refugesAnim;

    /// <summary>
    /// Indexed by LevelController.levelSelected in Start, so it needs an entry for every selectable
    /// level index.
    /// </summary>
    public GameObject[] Levels;

    public GameObject[] tempRefuges;

    Material skybox;

    public static bool scoreBool;

    /// <summary>
    /// Reset to 0 in Start; the first finished fail or clear coroutine raises it to 1, and later
    /// ones skip their guarded block.
    /// </summary>
    int adCounter;

    Text totalScore;
    void Awake()
    {
        pausePanel = GameObject.Find("PausePanel");
        clearPanel = GameObject.Find("ClearPanel");
        failPanel = GameObject.Find("FailPanel");
        pauseBtn = GameObject.Find("PauseBtn");
        alertPanel = GameObject.Find("AlertPanel");

        reviewPanel = GameObject.Find("Review");

        txtEnemiesLeft = GameObject.Find("ELengthLeft").GetComponent<Text>();
        txtEnemiesTotal = GameObject.Find("ELengthTotal").GetComponent<Text>();
        totalScore = GameObject.Find("TotalScore").GetComponent<Text>();

        // PlayerPrefs.GetFloat returns 0 for a missing key, so sound is muted until "SoundVol" has
        // been saved.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVol");

        tempRefuges = GameObject.FindGameObjectsWithTag("Rescuers");

        refugesAnim = new Animator[tempRefuges.Length];

        for (int i=0;i<tempRefuges.Length;i++)
        {
            refugesAnim[i] = tempRefuges[i].GetComponentInChildren<Animator>();
        }
    }
    // Use this for initialization
    void Start ()
    {
        ADManager.HideAllADS();
        ADManager.HideBanner();

        Levels[LevelController.levelSelected].gameObject.SetActive(true);
        
        // Counted once from the "Flesh" tag, while the remaining count in Update comes from
        // EnemiesCounter components.
        txtEnemiesTotal.text = GameObject.FindGameObjectsWithTag("Flesh").Length.ToString();

        alertPanel.gameObject.SetActive(false);
        // Levels above index 4 show the alert when the sniper has not been bought.
        if (LevelController.levelSelected > 4 && PlayerPrefs.GetInt("Sniper") != 1)
        {
            alertPanel.gameObject.SetActive(true);
        }


        reviewPanel.gameObject.SetActive(false);
        pausePanel.gameObject.SetActive(false);
        clearPanel.gameObject.SetActive(false);
        failPanel.gameObject.SetActive(false);
        FailerFlag = false;
        scoreBool = false;


        // Time.timeScale is global and survives scene loads, and pause, clear and fail all leave
        // it at 0, so it is restored here.
        Time.timeScale = 1;

        adCounter = 0;

        skybox = RenderSettings.skybox;

        print(tempRefuges.Length);
    }
	
    IEnumerator FailedWait()
    {
        // The wait uses scaled time, so a pause during it delays the fail panel until play
        // resumes.
        yield return new WaitForSeconds(2f);

        scoreBool = true;

        if(adCounter<1)
        {
            ADManager.ShowNativeBanner_Large(7);
            ADManager.Failed();
            adCounter++;
        }

        failPanel.gameObject.SetActive(true);

        Time.timeScale = 0;
    }

	// Update is called once per frame
	void Update ()
    {
        totalScore.text = "$" + PlayerPrefs.GetInt("Score");

        enemiesLength = FindObjectsOfType<EnemiesCounter>().Length;

        rescuerLength = GameObject.FindGameObjectsWithTag("Rescuers").Length;

        txtEnemiesLeft.text = enemiesLength.ToString();

        // With three rescuers, losing two leaves one, which is below two and fails the level.
        if (FailerFlag || rescuerLength< 2)
        {
           StartCoroutine(FailedWait());
        }


        if (enemiesLength <= 0)
        {
           StartCoroutine(Delay(3f));
        }      
            
            // At 0.25 degrees per second of play, the skybox has turned 10 degrees after 40
            // seconds.
            skybox.SetFloat("_Rotation", Time.time * 0.25f);

        print(temprescuerLength + "   " + rescuerLength);
   
    }

    public void PostReview()
    {
        // Once "Review" is 1, a clear skips the review panel and runs the clear ads instead.
        PlayerPrefs.SetInt("Review", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
        reviewPanel.gameObject.SetActive(false);
    }

    public void NoReview()
    {
        ADManager.Cleared();
        ADManager.ShowNativeBanner_Large(7);

        reviewPanel.gameObject.SetActive(false);
    }


    public void Revive()
    {
    }

    IEnumerator Delay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

     
        Time.timeScale = 0f;
        clearPanel.gameObject.SetActive(true);


        if (adCounter < 1)
        {
            
            clearPanel.gameObject.SetActive(true);

            if (PlayerPrefs.GetInt("Review") != 1)
            {
                reviewPanel.gameObject.SetActive(true);
            }
            else
            {
                ADManager.Cleared();
                ADManager.ShowNativeBanner_Large(7);
            }

            // Progress only advances when the furthest unlocked level is cleared: with
            // CurrentLevel 3, clearing level 3 stores 4, while replaying level 1 leaves it at 3.
            if (LevelController.levelSelected == PlayerPrefs.GetInt("CurrentLevel"))
            {
                PlayerPrefs.SetInt("CurrentLevel", LevelController.levelSelected + 1);
            }

            // After any clear, levelSelected is one past the cleared level.
            LevelController.levelSelected++;
            adCounter++;
        }

    }

    public void GamePause()
    {
        Time.timeScale = 0f;
        ADManager.Paused();
        ADManager.ShowNativeBanner_Large(7);
        pausePanel.gameObject.SetActive(true);
    }

    public void Resume()
    {
        
        Time.timeScale = 1;
        ADManager.HideAllADS();
        pausePanel.gameObject.SetActive(false);
    }

    public void Replay()
    {

        // Reloading the active scene runs Awake and Start again, which resets the panels, flags
        // and adCounter.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Level()
    {
        ADManager.HideAllADS();
        SceneManager.LoadScene(3);
    }

    public void Next()
    {
        SceneManager.LoadScene(3);
    }

    public void Home()
    {
        SceneManager.LoadScene(0);
        ADManager.HideAllADS();                          
        // SceneManager.LoadScene does not switch scenes until the frame ends, so these lines still
        // run after the load call.
        ADManager.showInterstitial = true;
    }

    public void Store()
    {
        SceneManager.LoadScene(2);
    }

    public void CancelAlertPanel()
    {
        alertPanel.gameObject.SetActive(false);
    }

    public void DoneMapAlert()
    {
        alertPanel.gameObject.SetActive(false);
    }
}
