/*
 * Sets the static resc_game flag, which Start clears, when a collider tagged rescue enters this
 * trigger, so other scripts can read it without a reference.
 */
using UnityEngine;

public class triger_enter : MonoBehaviour {
    public static bool resc_game;
	void Start () {

        resc_game = false;

	}
	
	void Update () {
	
	}
   
    void OnTriggerEnter(Collider myTrigger)
    {
        print(myTrigger.gameObject.tag);
        if(myTrigger.gameObject.tag=="rescue")
        {
            print("ho");
            resc_game = true;
        }
    }
}
