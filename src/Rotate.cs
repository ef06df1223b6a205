/*
 * Spins the object about its own forward axis by angle degrees each frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public float angle; 
	// Use this for initialization
	void Start () {
	
	}


	void Update () {
	
		transform.RotateAround (transform.position, transform.forward, angle); 
	}
}
