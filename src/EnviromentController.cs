/*
 * Drives an environment picker with three environments, indexed 0, 1 and 2 under the PlayerPrefs
 * key EnvSelected, each with a button image to tint and an object among FT, DT and ST to show.
 * Start restores the saved choice and displays the Score preference after a dollar sign. Each
 * Selected method tints one button, shows its object, hides the other two, saves the index and
 * refreshes the level label. Next and Previous step one build index either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnviromentController : MonoBehaviour {

    public Image ST;
    public Image DT;
    public Image FT;
    public Text Score;
	public Text currentLevel;
	public Image forest;
	public Image desert;
	public Image snow;


	/// <summary>
	/// Shows the selected environment's saved level one-based: EnvSelected 1 with CurrentLevelD
	/// stored as 2 displays 3; any index other than 0 or 1 reads the snow key.
	/// </summary>
	private void LevelTextUpdate()
	{
		if (PlayerPrefs.GetInt ("EnvSelected") == 0) {
			currentLevel.text = (PlayerPrefs.GetInt ("CurrentLevelG") + 1).ToString();

		}
		else if (PlayerPrefs.GetInt ("EnvSelected") == 1)
		{
			currentLevel.text = (PlayerPrefs.GetInt ("CurrentLevelD") + 1).ToString();

		}
		else
		{
			currentLevel.text = (PlayerPrefs.GetInt ("CurrentLevelS") + 1).ToString();
		}


	}

    // Use this for initialization
    void Start () {
        // Time scale persists across scene loads, so this undoes any pause a previous scene left
        // behind.
        Time.timeScale = 1;
        Score.text = "$" + PlayerPrefs.GetInt("Score");
		LevelTextUpdate();

        // Start only activates the saved environment's object and leaves the other two in their
        // scene state; an index outside 0 to 2 changes no button or object.
        if (PlayerPrefs.GetInt("EnvSelected") == 0)
        {
			print ("0");
			desert.GetComponent<Image>().color = new Color32(255,255,255,255);
			snow.GetComponent<Image>().color = new Color32(255,255,255,255);
			forest.GetComponent<Image>().color = new Color32(255,232,135,255);
            FT.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("EnvSelected") == 1)
        {
			print ("1");
			forest.GetComponent<Image>().color = new Color32(255,255,255,255);
			desert.GetComponent<Image>().color = new Color32(255,232,135,255);
			snow.GetComponent<Image>().color = new Color32(255,255,255,255);
			DT.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("EnvSelected") == 2)
        {
			print ("2");
			snow.GetComponent<Image>().color = new Color32(255,232,135,255);
			forest.GetComponent<Image>().color = new Color32(255,255,255,255);
			desert.GetComponent<Image>().color = new Color32(255,255,255,255);
            ST.gameObject.SetActive(true);
        }
    }

    public void ForestSelected()
    {
		desert.GetComponent<Image>().color = new Color32(255,255,255,255);
		snow.GetComponent<Image>().color = new Color32(255,255,255,255);
		forest.GetComponent<Image>().color = new Color32(255,232,135,255);
        FT.gameObject.SetActive(true);
        DT.gameObject.SetActive(false);
        ST.gameObject.SetActive(false);
        // The index must be saved before LevelTextUpdate, which reads EnvSelected back from
        // PlayerPrefs.
        PlayerPrefs.SetInt("EnvSelected", 0);
		LevelTextUpdate();
    }

    public void DesertSelected()
    {
		forest.GetComponent<Image>().color = new Color32(255,255,255,255);
		desert.GetComponent<Image>().color = new Color32(255,232,135,255);
		snow.GetComponent<Image>().color = new Color32(255,255,255,255);
        DT.gameObject.SetActive(true);
        ST.gameObject.SetActive(false);
        FT.gameObject.SetActive(false);
        PlayerPrefs.SetInt("EnvSelected", 1);
		LevelTextUpdate();

    }

    public void SnowSelected()
    {
		snow.GetComponent<Image>().color = new Color32(255,232,135,255);
		forest.GetComponent<Image>().color = new Color32(255,255,255,255);
		desert.GetComponent<Image>().color = new Color32(255,255,255,255);
        FT.gameObject.SetActive(false);
        ST.gameObject.SetActive(true);
        DT.gameObject.SetActive(false);
        PlayerPrefs.SetInt("EnvSelected", 2);
		LevelTextUpdate();
    }

    public void Next()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void Previous()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1);
    }
}
