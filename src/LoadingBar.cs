using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    private float originalWidth = 640f;
    private float originalHeight = 1136f;
    private Vector3 scale;

    public Texture2D progressBar;
    public Texture2D progressBarBase;
    public Texture2D TEXT;
    public string[] allmessages;
    public Text MissionText;

    private AsyncOperation async;
    private float progress = 0;
    private bool loadingLevel;

    public GameObject loading;

    void Start()
    {
     
        adcount = 0;
        loadingLevel = false;
    }

    void Update()
    {
       

    }





    int adcount;
    void OnGUI()
    {
        // Scale is relative to a 640x1136 layout; e.g. 1080x1920 gives 1.6875 horizontally and
        // about 1.69 vertically.
        scale.x = Screen.width / originalWidth; // calculate hor scale
        scale.y = Screen.height / originalHeight; // calculate vert scale
        scale.z = 1;

        Matrix4x4 svMat = GUI.matrix; // save current matrix

        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);


        // async exists only after Levels has started a load; loadingLevel guards the read.
        if (loadingLevel) //If we are currently loading something
        {
            //Display progress
            progress = async.progress;
        }
    }



    public void Levels(int LevelToLoad)
    {
        if (LevelToLoad == 1)
        {
            // Only level 1 sets a mission message, and allmessages then needs at least one entry.
            MissionText.text = allmessages[0];
        }

        //Now PlayerPrefs set to true for loading screen to handle the case
        PlayerPrefs.SetString("banner", "True");
        loadingLevel = true;
        loading.SetActive(true);
        // The scene loaded is always "scene1", whatever LevelToLoad is.
        async = Application.LoadLevelAsync("scene1");
    }


}
