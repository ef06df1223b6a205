/*
 * Restores normal time scale and raises ADManager.showInterstitial at start; Loader opens build
 * index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Loading : MonoBehaviour {

	void Start () {
        Time.timeScale = 1f;
        ADManager.showInterstitial = true;
    }
	public void Loader(){
		SceneManager.LoadScene (1);
	}
}
