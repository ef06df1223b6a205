/*
 * Handles the pause screen buttons: returning to the menu, restarting and resuming gameplay. Start
 * hides the player, body, weapon-selection and control objects. Resume shows them again through
 * SetObjects, which also resets the time scale to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class pause_menu : MonoBehaviour {
    int counter;
	public GameObject pauseMenu , player , playerBody , WaveEndCamera , controls , 
	weaponSelectControl , Map,lights, loading;
	GameObject pauseBtn;
	
	public RectTransform PausePanel;
	public GameObject pause_panel;
    public GameObject loadig_pan;
	
	public GameObject rs;
    public GameObject gui, bullets;



	public void Start(){

            counter=0;
	      SetObjects(false);
            print(gameObject.name);
	}
    public void SetObjects(bool val)
    {
        player.SetActive(val);
        playerBody.SetActive(val);
        weaponSelectControl.SetActive(val);
        controls.SetActive(val);
        // A time scale of 1 makes scaled time run at normal speed, which the WaitForSeconds
        // coroutines in this class rely on.
        Time.timeScale = 1;

    }
  #region Button Methods

	public void GoToMenu()
	{
        Debug.Log("GoToMenu");
		Time.timeScale=1;
        player.SetActive(false);
        playerBody.SetActive(false);
        controls.SetActive(false);
        weaponSelectControl.SetActive(false);
        WaveEndCamera.SetActive(false);
        loadig_pan.SetActive(true);
        // The time scale was set to 1 above so that the five-second scaled wait can pass before
        // the interstitial ad is shown and scene 0 is loaded.
        StartCoroutine(wait_add());
	
	    }
    IEnumerator wait_add()
    {

      yield return new WaitForSeconds(5);
      ADManager.ShowInterstitial();
      Application.LoadLevel(0);
    }
	
	public void Restart()
	{
        ADManager.HideNativeBanner("Large");
        Debug.Log("Restart");
        Time.timeScale = 1;
		// Reloads scene index 2 from the build settings, which restarts that level from its
		// initial state.
		Application.LoadLevel(2);

	}
	
	public void Resume()
	{
        gui.gameObject.SetActive(true);
        bullets.gameObject.SetActive(true);
        rs.GetComponent<RadarSystem>().enabled = true;
        ADManager.HideNativeBanner("Large");
        Time.timeScale = 1;
		pause_panel.SetActive(false);
		SetObjects (true);
        StartCoroutine(HidePausePanelAfterDelay());
        // Disabling this component does not stop HidePausePanelAfterDelay, because coroutines keep
        // running on a disabled MonoBehaviour.
        GetComponent<pause_menu>().enabled = false;
        Debug.Log("Resume");
        print(Time.timeScale);
	
 	    }
	
    IEnumerator HidePausePanelAfterDelay()
    {
        yield return new WaitForSeconds(1);

        pause_panel.SetActive(false);
    }
  #endregion
}
