/*
 * Walks this object back and forth between two transforms at speed units per second, facing its
 * current goal. Update runs a three-state cycle over two flags: heading to target one, then
 * heading to target two, then one frame that clears both flags so the trip starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveAround : MonoBehaviour {

    public Transform target_one;
    public Transform target_two;
    public float speed;
    private bool reachedTargetOne;
    private bool reachedTargetTwo;
    private float distance;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!reachedTargetOne && !reachedTargetTwo)
        {
            distance = Vector3.Distance(transform.position, target_one.position);
            // A goal counts as reached within 1 unit, so the object stops short of the target's
            // exact point.
            if (distance > 1)
            {
                float step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position,target_one.position,step);
                transform.LookAt(target_one);
            }
            else reachedTargetOne = true;
        }else
        {
            if (reachedTargetOne && !reachedTargetTwo)
            {
                distance = Vector3.Distance(transform.position, target_two.position);
                if (distance > 1)
                {
                    float step = speed * Time.deltaTime;
                    transform.position = Vector3.MoveTowards(transform.position, target_two.position, step);
                    transform.LookAt(target_two);
                }
                else
                {
                    reachedTargetOne = true;
                    reachedTargetTwo = true;
                }
            }else
            {
                reachedTargetOne = false;
                reachedTargetTwo = false;
            }
        }
    }
}
