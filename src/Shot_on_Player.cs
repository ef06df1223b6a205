using UnityEngine;

public class Shot_on_Player : MonoBehaviour {

    public Texture text;
    private RaycastHit hit;
    public float speed = 2.0f;
    public bool demage;
    public float attack = 100;
    public Transform target;
    public GameObject projectile;
    public float nextFire;
    public float myTimer = 1f;
    public bool shoot;
    public float damage_player;
    

    void Awake()
    {
        
    }
    // Use this for initialization
    void Start () {
        demage = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (shoot)
        {
            // The countdown runs only while shoot is set.
            myTimer = myTimer - Time.deltaTime;
            
            if (myTimer <= 0)
            {
                // Look the Player
                transform.LookAt(target);
                // demage is true on frames when the timer has expired and false while counting
                // down.
                demage = true;
                // On each shot the enemy faces the target and casts a ray up to 100 units forward.
                // Damage applies only if the first hit is tagged Player and has an FPSPlayer.
                if (Physics.Raycast(transform.position, transform.forward, out hit, 100.0f)) // check if your ray going to hit anything
                {
                    //if hit target is a player
                    if (hit.transform.tag == "Player"){
                        //******** Shot the Projectile prefeb ************
                        GameObject Projectile = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
                        // Give the Velocity to rigidbody of prefab so, we can see projectile move
                        Projectile.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, speed));
                        ///Damage to Player
                        FPSPlayer fpsPlayer = hit.collider.gameObject.GetComponent<FPSPlayer>();
                        if (fpsPlayer != null)
                            fpsPlayer.ApplyDamage(damage_player);
                    }
                    // The timer resets to nextFire only when the ray hits something. After a miss
                    // it stays at or below zero, so a shot is tried again the next frame.
                    myTimer = nextFire;
                }

            }
            else
            {
                demage = false;
            }
        }
    }

    void OnGUI()
    {
        if(demage)
        {
        }
    } 
}
