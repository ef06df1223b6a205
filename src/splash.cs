/*
 * Draws the text texture stretched over the whole screen, waits two seconds, then loads scene
 * index 1.
 */
using UnityEngine;
using System.Collections;
public class splash : MonoBehaviour {

    public Texture text;
	void Start () {

        StartCoroutine(wait());
	
	}

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);

        Application.LoadLevel(1);

    }
    void OnGUI()
    {

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), text);

    }
	
}
