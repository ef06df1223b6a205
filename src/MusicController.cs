/*
 * Survives scene loads; a copy destroys itself once more than one SM-tagged object exists.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	GameObject[] music;

	void Awake(){
		music = GameObject.FindGameObjectsWithTag ("SM");
		DontDestroyOnLoad (this.gameObject);

		if (music.Length > 1) {
			Destroy (this.gameObject);
		}
	}

}
