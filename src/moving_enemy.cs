/*
 * Walks the object toward target_one with the anim1 animation, then toward target_three once
 * target_back is set, and turns it to face target_two when it arrives at either one. Update checks
 * the distance to target_one each frame and starts one of two coroutines. Each coroutine waits two
 * seconds, plays anim1 and moves one speed-scaled step.
 */
using UnityEngine;
using System.Collections;

public class moving_enemy : MonoBehaviour {

    public Transform target_one;

    public Transform target_two;

    public Transform target_three;

    float distance;

    public string anim1;

    public string anim2;

    public float speed;

    public bool target_back;

    public bool target_forward;
   
 
	void Start () {
	
	}

	
	void Update () {
        
        distance = Vector3.Distance(this.target_one.position, this.transform.position);

        // While the object is more than one unit away, a new move_method coroutine starts every
        // frame, so each step lands two seconds after the frame that started it.
        if (distance > 1f) 
        {
            StartCoroutine(move_method());
        }
        else if(target_back==true)
        {
            this.GetComponent<Animation>().Stop("Pointing_standing");

            StartCoroutine(back_method());
             
        }
        else
        {
        }
	}

    IEnumerator move_method()
    {
        yield return new WaitForSeconds(2f);
        this.GetComponent<Animation>().Play(anim1);
        // For example, speed 3 at 0.02 s per frame gives a 0.06-unit step. MoveTowards never
        // overshoots, so the last step lands exactly on target_one and the equality check below
        // can pass.
        float step = speed * Time.deltaTime;
        this.transform.position = Vector3.MoveTowards(this.transform.position,
            target_one.position, step);

        this.transform.LookAt(target_one);


        if (this.transform.position == target_one.position)
        {

            this.GetComponent<Animation>().Play(anim2);
            this.transform.LookAt(target_two);
        }
        else
        {
            target_back = true;
        }
    }

    IEnumerator back_method()
    {
        yield return new WaitForSeconds(2f);
        this.GetComponent<Animation>().Play(anim1);
        float step = speed * Time.deltaTime;
        this.transform.position = Vector3.MoveTowards(this.transform.position,
            target_three.position, step);

        this.transform.LookAt(target_three);

        if (this.transform.position == target_three.position)
        {

            this.GetComponent<Animation>().Play(anim2);
            this.transform.LookAt(target_two);
        }
        else
        {
            target_forward = true;
        }
    }
}
