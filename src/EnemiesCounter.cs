using UnityEngine;

/// <summary>
/// Marks an enemy: GameController counts these components, and the level is cleared once none is
/// left. Both Unity callbacks are empty.
/// </summary>
public class EnemiesCounter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
