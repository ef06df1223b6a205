/*
 * Each frame the marker pulses its scale while the assigned player object is active, and measures
 * its distance to the object tagged Player. When that distance first falls within range, it
 * detaches itself and every civilian, sets the walk animation, and starts moving the civilians
 * toward the player. They walk until the first civilian is within 3 units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Mission marker: blinks until the player comes within distance, then stops blinking, unparents
/// itself and the civilians, and sends the civilians to the player.
/// </summary>
public class RescueTarget : MonoBehaviour {

	private Transform target;

	bool willMoveTowards;

	public float scaleRate;

	public float initialScale;

	bool stopBlinking;


	public GameObject player;

	bool keepMeasuring = true;

	[Tooltip("When inside this distance, mission complete")]
	public float distance = 2.0f;

	
	public List<GameObject> civilians = new List<GameObject>();

	List<Animator> animsCivilians = new List<Animator>();

	float CivilianSpeed = 2.0f;

	float time = 1.0f;




	// Use this for initialization
	void Start () {

		target     = GameObject.FindGameObjectWithTag ("Player").transform;

		SetAnimators (0.0F);

	}

	void SetAnimators(float speed)
	{
		for(int i = 0; i < civilians.Count; i++)
		{
			animsCivilians.Add (civilians [i].GetComponent<Animator> ());

			animsCivilians [i].SetFloat ("speed", speed);
		}

	}
	

	void UnparentCiviiliansAndTarget()
	{
		//Unparent target

		transform.parent = null;

		//Unparent Civilians

		for(int i = 0; i < civilians.Count; i++)
		{
			civilians [i].transform.parent = null;
		}
	}

		
	// Update is called once per frame
	void Update () {

		if (stopBlinking == false && player.activeSelf) 
		{
			Blink ();
		} 
		 
		// Calculate distance

		if (target && keepMeasuring){

			float distanceToTarget = Vector3.Distance(target.position, transform.position);
		
			if (distanceToTarget <= distance){

				// keepMeasuring is turned off before the coroutines start, so the rescue sequence
				// fires only once.
				keepMeasuring = false;
				stopBlinking = true;
				UnparentCiviiliansAndTarget ();
				StartCoroutine (CiviliansRescuedAction ());
				StartCoroutine (RescueComplete ());

			}
		
		}


	

		if(willMoveTowards)
		{
			MoveTowardsPlayer ();
		}

	}


	void LookTowardsPlayer()
	{
		for(int i = 0; i < civilians.Count; i++)
		{
			civilians [i].transform.LookAt (target);
		}
		
	}

	void MoveTowardsPlayer()
	{
		float firstCivilianDistance = Vector3.Distance(target.position, civilians [0].transform.position);

		// Only the first civilian's distance ends the walk, and this frame's step still runs
		// afterward.
		if(firstCivilianDistance <=3.0f)
		{
			willMoveTowards = false;
			SetAnimators (0.0F);

		}

		for(int i = 0; i < civilians.Count; i++)
		{
			civilians [i].transform.position = Vector3.MoveTowards (civilians[i].transform.position, target.position, CivilianSpeed * Time.deltaTime);

			// After each step of 2 units per second toward the player, y is pinned to 0 so
			// civilians stay at ground height.
			civilians [i].transform.position = new Vector3 (civilians [i].transform.position.x, 0.0f, civilians [i].transform.position.z);

		}

	}

	IEnumerator CiviliansRescuedAction()
	{
		SetAnimators (0.3f);
		LookTowardsPlayer ();
		willMoveTowards = true;


		yield return new WaitForSeconds (0.0F);
			
	}

	IEnumerator RescueComplete()
	{
		yield return new WaitForSeconds (1.0f);

		Debug.Log ("You win");

	}

	void Blink()
	{
		// time counts down from 1. Between 1 and 0.5 the scale grows by scaleRate each frame, and
		// between 0.5 and 0 it shrinks. Below 0 it snaps to initialScale and the count restarts,
		// so the pulse size depends on frame rate.
		time -= Time.deltaTime;


		if (time <= 1.0f && time >= 0.5f) 
		{
		transform.localScale += new Vector3 (scaleRate, scaleRate, scaleRate);

		} 

		else if (time <= 0.5f && time >= 0.0f)
		{
		transform.localScale -= new Vector3 (scaleRate, scaleRate, scaleRate);

		}

		else if (time <= 0.0f) {

		transform.localScale = new Vector3 (initialScale, initialScale, initialScale);
		time = 1f;

		}

		
	}


}
