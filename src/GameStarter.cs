/*
 * Main-menu controller. Awake finds the panels by name, and Start hides the quit and options
 * panels, sets timeScale to 1 and shows the ad banners. The public methods swap panel visibility,
 * open store pages, load scene 1 or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;


public class GameStarter : MonoBehaviour 
{
public GameObject MainPanel;
public GameObject QuitPanel;
public GameObject OptionsPanel;
public GameObject loading;

void Start ()
{
	QuitPanel.gameObject.SetActive(false);	
	OptionsPanel.gameObject.SetActive(false);

	// timeScale carries over between scenes, so a 0 left by a paused game would otherwise freeze
	// the menu.
	Time.timeScale = 1;

	ADManager.ShowBanner(1);
	ADManager.ShowNativeBanner_Small(280, 80, 3, "Small");
	ADManager.ShowNativeBanner_Large(300, 300, 7, "Large");
}

void Awake()
{
	MainPanel = GameObject.Find ("MainPanel");
	QuitPanel = GameObject.Find("QuitPanel");
	OptionsPanel = GameObject.Find ("OptionsPanel");
}

void Update()
{
	if (Input.GetKeyDown(KeyCode.Escape))
	{
		MainPanel.gameObject.SetActive(false);
		QuitPanel.gameObject.SetActive(true);

		ADManager.BackPress();
	}
}

public float PingPong(float aValue, float aMin, float aMax) 
{
    // The result bounces within [aMin, aMax]. For example, PingPong(3, 1, 3) gives
    // Mathf.PingPong(3, 2) + 1 = 1 + 1 = 2.
    return Mathf.PingPong (aValue, aMax - aMin) + aMin;
}
public void Play()
{
	ADManager.HideNativeBanner("Large");
	Application.LoadLevel(1);

}

public void Options()
{
	MainPanel.gameObject.SetActive(false);	
	OptionsPanel.gameObject.SetActive(true);
}

public void Options_Done()
{
	MainPanel.gameObject.SetActive(true);	
	OptionsPanel.gameObject.SetActive(false);
}

public void Rate()
{
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
}

public void More()
{
	Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
}

public void Yes()
{
	Application.Quit();
}

public void No()
{
	QuitPanel.gameObject.SetActive(false);	
	MainPanel.gameObject.SetActive(true);
}

}
