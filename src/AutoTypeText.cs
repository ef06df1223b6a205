/*
 * Shows a UI Text's own content one letter at a time. OnEnable saves the text, clears it and
 * starts the typing coroutine, and OnDisable puts the saved text back so the full string shows
 * again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoTypeText : MonoBehaviour {

    public AudioClip sound;
    public float letterPause = 0.2f;
    public bool music = true;

    string word;

    // Use this for initialization
    public void OnEnable ()
    {
        word = GetComponent<Text>().text;
        GetComponent<Text>().text = string.Empty;
        StartCoroutine(TypeText());
	}

    public void OnDisable()
    {
            GetComponent<Text>().text = word;    
    }
    IEnumerator TypeText()
    {
        if (music == true)
        {
            foreach (char letter in word.ToCharArray())
            {
                GetComponent<Text>().text += letter;

                // A tick sound plays only when a clip is assigned and the Music preference reads
                // 0.
                if (PlayerPrefs.GetInt("Music") == 0 && sound)
                {
                    GetComponent<AudioSource>().PlayOneShot(sound);
                }
                yield return new WaitForSeconds(letterPause);
            }
        }
    }


}
