using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/* enemy health = enemy takes damage from player
 * attack_distance = when player is in attack area, enemy moves to its position and starts shooting.
 * animations anim1, anim2 are used while moving and shooting
 * target_one - position the enemy moves to, target_two - target the enemy looks at while shooting
 */
public class enemy : MonoBehaviour
{
	public float speed;
	public int Health = 100;
	public int damage = 50;
	public float attack_distance = 15f;
	public Shot_on_Player s_player;
	public string anim1;
    public string anim2;
    public string death_anim;
	public Transform target_one;
	public Transform target_two;
    public bool IsDead;
    private float distance;

	// Use this for initialization
	void Start ()
	{

    }

	// Update is called once per frame
	void Update ()
	{
        // Distance is measured to target_two, the look and shoot target, not to target_one, the
        // spot the enemy walks to.
        distance = Vector3.Distance(target_two.position, transform.position);
        if (!IsDead)
        {
            if (distance <= attack_distance)
            {
                GetComponent<Animation>().Play(anim1);
                float step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position,
                        target_one.position, step);
                transform.LookAt(target_one);

                // Exact equality works because MoveTowards returns the target position itself once
                // the step covers the remaining distance.
                if (transform.position == target_one.position)
                {
                    GetComponent<Animation>().Play(anim2);
                    transform.LookAt(target_two);
                    // Once set, shoot stays true while the enemy is alive. Only the dead branch
                    // below clears it.
                    s_player.shoot = true;
                }
            }
        }
        else
        {
            //when enemy is dead, don't need to shoot..
            s_player.shoot = false;
        }
    }

    /// <summary>
    /// Each call subtracts damage. With the defaults of 100 and 50, the second hit kills.
    /// </summary>
    public void Damage ()
	{
        //minus enemy health
		Health -= damage;

        //check case - if Health is bellow 0, enemy dies.
        //play animation death_anim, and also turn of enemy box collider. this is needed for player to move at this place.
        //start Coroutine DestroyAfterDelay, that destroys this enemy.
		if (Health <= 0)
		{
            GetComponent<Animation>().Play(death_anim);
            IsDead = true;

            // The collider is off so the player can walk through, but the object keeps its "Flesh"
            // tag, so enemy counters include it until Destroy runs.
            GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(DestroyAfterDelay());
        }
	}

    //destroy this enemy after 4s.
    IEnumerator DestroyAfterDelay()
    {
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
}
