/*
 * Runs the level-select screen. Awake finds the particle object tagged "p1" and the level markers
 * tagged "level2" to "level9", and Start then hides that particle object, so Awake's lookups must
 * come first. Each frame, Update hides the marker of every level unlocked by a "scene N" flag that
 * level_manager saves on a win. Levels stores the chosen level in "game_level", which
 * level_manager's Start reads, then slides the panel and shows that mission's text. play then
 * shows the loading panel and, after half a second, an interstitial and an async load of "scene1".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class levelsel : MonoBehaviour
{
	public Texture tex;
	public bool ExitGame; //if true name the button Exit game!
	public string LevelName;
	/// <summary>
	/// Screen size is captured once, when the component starts.
	/// </summary>
	private float w;
	private float h;
    private GameObject level2;
    private GameObject level3;
    private GameObject level4;
    private GameObject level5;
    private GameObject level6;
    private GameObject level7;
    private GameObject level8;
    private GameObject level9;
    public string[] allmessages;
    public Text MissionText;


    //level i have to know how  much is loaded
    private AsyncOperation async;
	private float progress;
    public GameObject loading;     
    private GameObject ss;
    bool loadingLevel;
    int i;
    private int adCounter;
    public RectTransform mypanel;
    public GameObject Music_Player;
	public GameObject auto_text;

    void Start()
    {
        w = Screen.width;
        h = Screen.height;
        ADManager.HideNativeBanner("Large");

        adCounter = 0;
        CheckMusicPlayer ();
        ss.SetActive(false);	//this is object with particles that changes every level - searching other planet!s

    }
    public void play()
    {
		auto_text.SetActive (false);
		StartCoroutine(TweenCall(mypanel, -1460f, .0f, 0f));
        loading.SetActive(true);
        StartCoroutine(wait_add());
    }
    public void lets_play()
    {
        //when player choose his level, slide animation happens.
        StartCoroutine(TweenCall(mypanel, -1197f, .0f, 0f));
    }
    IEnumerator wait_add()
    {
        yield return new WaitForSeconds(0.5f);
        ADManager.ShowInterstitial();
        //loading scene 1
        async = Application.LoadLevelAsync("scene1");
    }

    void Awake()
    {
        ss = GameObject.FindGameObjectWithTag ("p1");
        level2 = GameObject.FindGameObjectWithTag("level2");
        level3 = GameObject.FindGameObjectWithTag("level3");
        level4 = GameObject.FindGameObjectWithTag("level4");
        level5 = GameObject.FindGameObjectWithTag("level5");
        level6 = GameObject.FindGameObjectWithTag("level6");
        level7 = GameObject.FindGameObjectWithTag ("level7");
        level8 = GameObject.FindGameObjectWithTag("level8");
        level9 = GameObject.FindGameObjectWithTag("level9");


    }

    //disable objects that already are complateted
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ADManager.BackPress();
            Application.LoadLevel(1);

        }
		// The flag number is one below the marker it hides: a win on level 1 makes level_manager
		// set "scene 1", which hides the level2 marker.
		if (PlayerPrefs.GetInt ("scene 1") == 1) {
			level2.SetActive (false);
		} 
		if(PlayerPrefs.GetInt ("scene 2") == 1) {
			level3.SetActive (false);
		}
		if(PlayerPrefs.GetInt ("scene 3") == 1) {
			level4.SetActive (false);
		}
		if(PlayerPrefs.GetInt ("scene 4") == 1) {
			level5.SetActive (false);
		}
		if(PlayerPrefs.GetInt ("scene 5") == 1) {
			level6.SetActive (false);
		}
		if(PlayerPrefs.GetInt ("scene 6") == 1) {
			level7.SetActive (false);
		}
		if(PlayerPrefs.GetInt ("scene 7") == 1) {
			level8.SetActive (false);

		}
		if(PlayerPrefs.GetInt ("scene 8") == 1) {
			level9.SetActive (false);
		}
    }
    /// <summary>
    /// "game_level" is saved for any value, but only 1 to 8 set MissionText, from
    /// allmessages[LevelToLoad - 1]; level 5 reads index 4. Any other value leaves the previous
    /// text. allmessages must hold at least as many entries as the chosen level number.
    /// </summary>
    public void Levels(int LevelToLoad)
	{
		StartCoroutine(TweenCall(mypanel, 1200f, .0f, 0f));
        //we choose level
        PlayerPrefs.SetInt("game_level", LevelToLoad);

        //text value levelsel script - messages from mission (what player needs to do (complated))
        if (LevelToLoad == 1)
        {
            MissionText.text = allmessages[0];


        }
        else if (LevelToLoad == 2)
        {
            MissionText.text = allmessages[1];
        }
        else if (LevelToLoad == 3)
        {
            MissionText.text = allmessages[2];
        }
        else if (LevelToLoad == 4)
        {
            MissionText.text = allmessages[3];
        }
        else if (LevelToLoad == 5)
        {
            MissionText.text = allmessages[4];
        }
        else if (LevelToLoad == 6)
        {
            MissionText.text = allmessages[5];
        }
        else if (LevelToLoad == 7)
        {
            MissionText.text = allmessages[6];
        }
        else if (LevelToLoad == 8)
        {
            MissionText.text = allmessages[7];
        }
        else
        {

        }
        // Shows the particle object that Start hid.
        ss.SetActive(true);	//looks like jump from planet to planet!
        PlayerPrefs.SetString("banner", "True");
        loadingLevel = true;

    }

	/// <summary>
	/// Slides obj along x by tweenValue from where it is now, over 0.6 s with a spring ease. The
	/// offsets add up: Levels moves +1200, lets_play -1197 and play -1460.
	/// </summary>
	IEnumerator TweenCall(RectTransform obj, float tweenValue, float tweenDelayTime, float waitDelayCoroutine)
	{
		//Wait for a set ammount of time before continuing with our code
		yield return new WaitForSeconds(waitDelayCoroutine);
		LeanTween.moveX(obj, obj.anchoredPosition3D.x + tweenValue, .6f).setEase(LeanTweenType.easeSpring).setDelay(tweenDelayTime);
	}

	void CheckMusicPlayer()
	{
		// GetInt returns 0 when "Music" was never saved, so music plays by default.
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			Music_Player.SetActive(true);

		}else
		{
			Music_Player.SetActive (false);

		}
	}
}
