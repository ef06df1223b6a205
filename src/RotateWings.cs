using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class RotateWings : MonoBehaviour {
	Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 500 degrees per second about the local Y axis, so the speed does not depend on
		// frame rate.
		thisTransform.Rotate (new Vector3(0f, 500f * Time.deltaTime, 0f));
	}
}
