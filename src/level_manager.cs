using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class level_manager : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Static, so it survives scene loads. Start overwrites it from the "my_points" pref on every
    /// load.
    /// </summary>
    public static int coin = 0;
    private Text total_enemy;
    private Text current_enemy;
    private int counter;
    
    //first count every enemy, and then when you get level one enemy or level 2... etc, print results.
    public int total_enemies;
    public int current_enemies;
    private FPSPlayer fps;

    //after player die, time.timescale = 0, and player cant move .. must set all gameobjectes we need in chat  to active false.
    //I chose this solution, because after player restart all gameobjectes was not active.
    public GameObject fps_controler;
    public GameObject fps_weapon;
    public GameObject fps_player;
    public GameObject fps_body;
    public GameObject fps_camera;
    public SmoothMouseLook playerCameraScript;
    public GameObject gameMenu;
    public GameObject NEXT;
    public GameObject TEXT_completed;
    public GameObject TEXT_fail;
    public GameObject enemy_panel;
    public GameObject restart;
    public GameObject level_scen;
    public GameObject[] level_array;
    public GameObject continueGame;
    public int level;
    public bool status;
    public string[] allmessages;
    public Text MissionText;
    public GameObject ss;
    public Vector3[] player_position;
    public Vector3[] player_rotation;
    public Material[] skybox;
    public RectTransform PlayPanel;
    public RectTransform main_panel;
    public GameObject Music_Player;
    public GameObject Loding_pan;
    public GameObject pause_btn;
    public GameObject gun_selection;
    public RadarSystem rd;
    public GameObject t1;
    public GameObject t2;
    public GameObject t3;
    public GameObject t4;
    public GameObject failed_text;
    public GameObject G1;
    public GameObject G2;
    public GameObject G3;
    public GameObject G4;
    public GameObject G5;

    private int show_msg;

    /// <summary>
    /// Runs on every scene load, so "Continue" goes back to 0 and a fresh load always allows one
    /// continue.
    /// </summary>
    void Awake()
    {
        fps = FindObjectOfType<FPSPlayer> ().GetComponent<FPSPlayer> ();
        ss = GameObject.FindGameObjectWithTag ("p1");
        PlayerPrefs.SetInt ("Continue", 0);
    }

    // shows the rewarded ad.. Unity Ads first, heyzap otherwise
    public void Continue()
    {
        // The Heyzap ad is fetched before Unity Ads is checked. Either ad revives only when watched
        // to the end: Unity Ads in HandleShowResult, Heyzap in its display listener.
        Heyzap.HZIncentivizedAd.Fetch();            
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var showOptions = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", showOptions);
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

        /*
         * Continue function - after player loose/die. Screen is black, and here in add logic is :
         * variable PlayerPrefs "Continue" if give add watch and if there is any problem in giving rewards for watching add, continue after death
         * is enabled, PlayerPrefs = 1 - continue button is disabled -> player has one chance to watch or not watch ad
         * playerpref = 0 -> continue buttion is enabled = player can or can't watch any ads.
         */
    }

    /// <summary>
    /// Only a finished video revives the player. Skipped and failed results leave the failed panel
    /// as it is.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        //all video ads
        switch (result)
        {
            //if player watch whole add
              case ShowResult.Finished:
                fps.hitPoints = 100f;
                //for level progress start scene again after death
                control_game2 ();
                // Revival needs timeScale at 1 again; the revived player stays frozen without it.
                Time.timeScale = 1.0f;
                // Resetting counter lets the next win or loss show its banner again.
                counter = 0;
                player.gameObject.SetActive (true);
                gameMenu.SetActive (false);
                // Storing 1 hides the continue button on the next loss, so each scene load gets
                // one continue.
                PlayerPrefs.SetInt ("Continue", 1);     // continue button disable
                fps_controler.gameObject.SetActive (true);  // start scene again

                //hide native interstatial banner
                ADManager.HideNativeBanner ("Large");
                failed_text.SetActive (false);  // level select scene / failed panel ..
                level_scen.SetActive (false);

                break; 

                //player skipped ad.. before finish ad.. player was not given any award
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;

                //commercial didn't load
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        //when level run: hide ad bunner ( we are show again in loose/win..)
        ADManager.HideNativeBanner ("Large");  
        show_msg = 0;       //used for text

        counter = 0;      //counter for loose/win ads (banner, interstatial)
       
        CheckMusicPlayer ();        //if player has set music to disable / enable

        ss.SetActive(false);        //object with special particles, when player change level (snow,sun,playerglow..etc)
        
        //if level is > 1 (greater) player is on level that he can se (1 lvl, 2... etc) + because we got 8 levels ,when player finish level 8 , he will
        //be set in level = 1 , 8th level is last.
        if (PlayerPrefs.GetInt ("game_level") > 1) {
			// Stored values of 0 or 1, and a missing key, all fall back to level 1.
			level = PlayerPrefs.GetInt ("game_level");
		} else {
            //if player hasn't got any records in playerpref, game_level is set to 1
			level = 1;
		}
        
        //array level start from 1 , level_array[] = 0th , when we write level starting position will be 0
        level_array[level - 1].SetActive(true);

        //some levels has small spawning difference, we need to set player in correct position
        ChangePlayerPosition ();     //if some level has changed player position.. fps or third person

        //if some levels / scenes has other skybox..
        ChangeSkyBox (); 

        //levels with enemys.. firsly we need to count all enemys tag, and show in text - it help player to
        //be prepared for battle
        total_enemies = GameObject.FindGameObjectsWithTag("Flesh").Length;
        // The text is looked up by object name, so the scene must contain an object called
        // "total_enemy" with a Text component.
        total_enemy = GameObject.Find("total_enemy").GetComponent<Text>();
        total_enemy.text = "" + total_enemies;
        print (total_enemy.text);

        //coins - main currency - play to buy new skins in shop
        coin = PlayerPrefs.GetInt ("my_points");
        print ("Print"+PlayerPrefs.GetInt("my_points")+"coins "+coin);

    }

    //custom checker if player muted musicplayer manualy in main menu
    void CheckMusicPlayer()
    {
        if (PlayerPrefs.GetInt ("Music") == 0) {
			Music_Player.SetActive (true);

		} else {
			Music_Player.SetActive (false);

		}
    }
    // Update is called once per frame
    void Update()
    {
        //esc when it is played on scene.. no action
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
        //count all enemy - if it is 0 , player wins.
        current_enemies = GameObject.FindGameObjectsWithTag("Flesh").Length;
        current_enemy = GameObject.Find("current_enemy").GetComponent<Text>();
        current_enemy.text = ""+ current_enemies;

        //Mission scene 1
        if (level == 1) 
        {
            print("1");
			if (current_enemies <= 0) 
            {
                print ("abc");
				//coins gives variable
				int current = PlayerPrefs.GetInt ("my_points"); 
				// Rewards per level are 1000, 1000, 1500, 1500, 2000, 2000, 3000 and 3000 coins.
				// Each is added both to the pref and to the static coin.
				current += 1000;	
				// set coins
				PlayerPrefs.SetInt ("my_points", current);
				coin += 1000;	//total amout of coin in variable (for shop )

                //available messages on mission scene
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                //calls levels scene 
                level_status(true);
			}

        } else if (level == 2) {

			if (current_enemies <= 0 && triger_enter.resc_game == true) {

				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 1000;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 1000;	

                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}

        } else if (level == 3) {

			if (current_enemies <= 0 && triger_enter.resc_game == true) {
				
				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 1500;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 1500;
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}

        } else if (level == 4) {

			if (current_enemies <= 0 && triger_enter.resc_game == true) {

				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 1500;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 1500;
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}

		} else if (level == 5) {
			
			if (current_enemies <= 0 && triger_enter.resc_game == true) {
				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 2000;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 2000;
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}
		} else if (level == 6) {

			if (current_enemies <= 0 && triger_enter.resc_game == true) {

				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 2000;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 2000;
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}
		} else if (level == 7) {
			
			if (current_enemies <= 0 && triger_enter.resc_game == true) {

				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 3000;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 3000;
                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}
		} else if (level == 8 ) {
			if (current_enemies <= 0 && triger_enter.resc_game == true) {

				int current = PlayerPrefs.GetInt ("my_points"); 
				current += 3000;	
				PlayerPrefs.SetInt ("my_points", current);
				coin += 3000;

                if (show_msg < 1)
                {
                    play_text();
                    show_msg++;
                }
                level_status(true);
			}

		}
    }

    //what should happen after level is finnished
    public void level_status(bool status) {

        // Player, HUD and radar are switched off first, whatever the result.
        control_game();

        //depends on level result - if status is true (if player won)
        if (status == true)
        {
            //win + ad 
            if (counter < 1) {
				ADManager.Cleared ();
				ADManager.ShowNativeBanner_Large (300, 300, 7, "Large");
				counter++;
			}
            //win , status variable is true (for checking)
            print(status);
            TEXT_fail.SetActive(false);     //disable failed text
            
            //play next level .. jump for next array level (0, 1.. etc) we count from 0. After the last level, back to level 1.
            level = level % level_array.Length + 1;

            //set in playerprefs it is used in level_select, for finished level , disable object on mission select scene so that player can choose
            //another levels and shop (below)
            PlayerPrefs.SetInt("game_level", level);
            level_array[level - 1].SetActive(true);
            print("level true");

            //this is used for mission select scene, because we need a special object there
            if (level == 2)
            {
                PlayerPrefs.SetInt("scene 1", 1);
            }
            else if (level == 3)
            {
                PlayerPrefs.SetInt("scene 2", 1);
            }
            else if (level == 4)
            {
                PlayerPrefs.SetInt("scene 3", 1);
            }
            else if (level == 5)
            {
                PlayerPrefs.SetInt("scene 4", 1);
            }
            else if (level == 6)
            {
                PlayerPrefs.SetInt("scene 5", 1);
            }
            else if (level == 7)
            {
                PlayerPrefs.SetInt("scene 6", 1);
            }
            else if (level == 8)
            {
                PlayerPrefs.SetInt("scene 7", 1);
            }
        }
        else if (status == false)   //not won, loose
        {
            gameMenu.SetActive(true);   //game menu - after death panel

            // The continue button shows only while "Continue" is still 0, meaning no rewarded
            // continue has been used since the scene loaded.
            if (counter < 1) {
				ADManager.Failed ();
				//Continue button is activated if player is NOT watching ad, continue button will be active
				if (PlayerPrefs.GetInt("Continue") == 0)
                {
					continueGame.gameObject.SetActive (true);
				} else {
					continueGame.gameObject.SetActive (false);
				}

				ADManager.ShowNativeBanner_Large (300, 300, 7, "Large");
				counter++;
			}

            failed_text.SetActive(true);    
            level_scen.SetActive(true);
            print("level false");
        }
    }

    //set all to false
    public void control_game()
    {
        fps_controler.SetActive(false);
        fps_weapon.SetActive(false);
        fps_player.SetActive(false);
        fps_body.SetActive(false);
        playerCameraScript.enabled = false;
        enemy_panel.SetActive(false);
        gun_selection.SetActive(false);
        pause_btn.SetActive(false);
        rd.enabled = false;
        print(level);
    }

    //used when player watch video and it give player start game without restarting scene again and start from death position.
    public void control_game2()
    {
        fps_controler.SetActive(true);
        fps_weapon.SetActive(true);
        fps_player.SetActive(true);
        fps_body.SetActive(true);
        playerCameraScript.enabled = true;
        enemy_panel.SetActive(true);
        gun_selection.SetActive(true);
        pause_btn.SetActive(true);
        rd.enabled = true;
        print(level);
    }

    //depending on level, skybox/localization should be changed..

    void ChangePlayerPosition()
    {
        player.gameObject.transform.localPosition = player_position[level - 1];
        player.gameObject.transform.localEulerAngles = player_rotation[level - 1];
    }
    void ChangeSkyBox()
    {
        RenderSettings.skybox = skybox[(level - 1)];
    }


    //simple open scene function
    public void levels()
    {
        Application.LoadLevel(2);
    }
    //simple open scene function
    public void next()
    {
        Application.LoadLevel("scene_level");
    }

    /// <summary>
    /// Levels 5 to 8 all use allmessages[4], so five entries are enough here.
    /// </summary>
    public void play_text()
    {
        PlayPanel.gameObject.SetActive(false);

        //in playpanel every level has mission (1, 2, 3), that is showed.
        if (level == 1)
        {
            MissionText.text = allmessages[0];


        }
        else if (level == 2)
        {
            MissionText.text = allmessages[1];
        }
        else if (level == 3)
        {
            MissionText.text = allmessages[2];
        }
        else if (level == 4)
        {
            MissionText.text = allmessages[3];
        }
        else if (level == 5)
        {
            MissionText.text = allmessages[4];
        }
        else if (level == 6)
        {
            MissionText.text = allmessages[4];
        }
        else if (level == 7)
        {
            MissionText.text = allmessages[4];
        }
        else if (level == 8)
        {
            MissionText.text = allmessages[4];
        }
        else
        {

        }
        //title animation of level!
        StartCoroutine(TweenCall(main_panel, 1180f, 00f, 0f));
        ss.SetActive(true);
    }

    //from pause panel(bullet menu), main menu (afte level was finished with success) play again button
    //simple restart scene function
    public void Replay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    //go to main panel(menu), we show interstartial add when entering this scene.
    public void manu()
    {
        ADManager.HideNativeBanner ("Large");
        ADManager.ShowInterstitial ();
        fps_controler.SetActive(false);
        fps_weapon.SetActive(false);
        fps_player.SetActive(false);
        fps_body.SetActive(false);
        playerCameraScript.enabled = false;
        enemy_panel.SetActive(false);
        Loding_pan.SetActive (true);
        gun_selection.SetActive(false);
        pause_btn.SetActive(false);
        rd.enabled = false;
        StartCoroutine (wait_add ());
        // wait_add waits on scaled time. Setting timeScale to 1 lets the five-second wait finish
        // even when leaving from the pause panel, where time is 0.
        Time.timeScale = 1.0f;
    }

    //go to mission select scene after level win / loose
    public void lavel_scene()
    {
        ADManager.HideNativeBanner ("Large");
        Application.LoadLevel(2);
    }

    //restart current scene
    public void Restart()
    {
        Application.LoadLevelAsync(Application.loadedLevelName);
    }

    //Mission panel - Start game button..
    public void game_play()
    {
        PlayPanel.gameObject.SetActive(false);
        StartCoroutine(TweenCall(PlayPanel, -1060f, 0f, 0f));
        level_array[level - 1].SetActive(true);       //objects active / inactive
        print(level);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// After five seconds a second interstitial is requested, then scene 0 loads.
    /// </summary>
    IEnumerator wait_add()
    {
        yield return new WaitForSeconds(5f);
        ADManager.ShowInterstitial();
        Application.LoadLevel(0);
    }
    

    //leanTween animation
    IEnumerator TweenCall(RectTransform obj, float tweenValue, float tweenDelayTime, float waitDelayCoroutine)
    {
        //Wait for a set ammount of time before continuing with our code
        yield return new WaitForSeconds(waitDelayCoroutine);
        LeanTween.moveX(obj, obj.anchoredPosition3D.x + tweenValue, .6f).setEase(LeanTweenType.easeSpring).setDelay(tweenDelayTime);
    }
}
