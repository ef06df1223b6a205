using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Pause button handler for a level scene. It hides the HUD, bullets and radar, shows the large
/// native banner and freezes time after a one-second delay.
/// </summary>
public class controller_puse : MonoBehaviour {

	public GameObject PausePanel;
	public Text total_enemy;
	public Text current_enemy;
	public int total_enemies;
	public int current_enemies;
	public GameObject gui;
	public GameObject bullets;
    private RadarSystem rs;


	/// <summary>
	/// The radar is looked up once here so that PauseBtn can disable it later.
	/// </summary>
	void Start ()
    {
        //Mini Radar is not a prefab so i use find system to get it
        rs = FindObjectOfType<RadarSystem>().GetComponent<RadarSystem>();

        //Same as in all levels/scenes counter when in start finding gameobject by tag count and set in to text
        total_enemies = GameObject.FindGameObjectsWithTag("Flesh").Length;
		total_enemy.text = "" + total_enemies;
	}
	
	/// <summary>
	/// Counts "Flesh"-tagged objects every frame. A dead enemy keeps its tag until it is destroyed
	/// four seconds later, so it still counts until then.
	/// </summary>
	void Update ()
    {
         // same as in levels,scenes -> count every enemy and set text
        current_enemies = GameObject.FindGameObjectsWithTag("Flesh").Length;
		current_enemy.text = "" + current_enemies;

        //Esc = pause panel doesn't have any functions here, pause menu opens when click on pause button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
	}

    public void PauseBtn()
    {
        gui.gameObject.SetActive (false);
		bullets.gameObject.SetActive (false);
        rs.enabled = false;

        ADManager.Paused();
        ADManager.ShowNativeBanner_Large (300, 300, 7, "Large");
		StartCoroutine (FreezeTimeAfterDelay());
        GetComponent<pause_menu>().enabled = true;
        PausePanel.SetActive(true);
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time. This wait has to finish before timeScale reaches 0,
    /// which is why the freeze is the last step.
    /// </summary>
    IEnumerator FreezeTimeAfterDelay()
	{
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0;
	}
}
