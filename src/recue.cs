/*
 * Once the level manager reports no enemies left, walks this character toward target each frame
 * with the Walk animator flag set. The flag is cleared when its position equals the target.
 */
using UnityEngine;

public class recue : MonoBehaviour {
     public string anim1;
    Animator anim;
    float distance;
    public float speed;

    public Transform target;
	void Start () {

        anim = GetComponent<Animator>();

      
	
	}
	

	void Update () {


        
        // The manager object is looked up by name on every frame.
        if (GameObject.Find("Level_manager").GetComponent<level_manager>().current_enemies<=0)
        {
            anim.SetBool("Walk", true);
            float step = speed * Time.deltaTime;

            this.transform.position = Vector3.MoveTowards(this.transform.position,
                target.position, step);

            this.transform.LookAt(target);

            if(this.transform.position==target.position)
             {
             print ("p");
             anim.SetBool("Walk", false);
             }
        }	
	}
}
