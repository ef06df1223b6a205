/*
 * Moves and turns the first-person camera in each LateUpdate. The camera rig is smoothed toward
 * the player body plus its lean offset. This object's local rotation eases back to identity. Kick,
 * bob, lean and strafe roll are then added to the main camera's local angles. Other code sets the
 * kick amounts, and they are cleared each frame while this object's Animation is not playing. A
 * short landing dip is also timed and passed to the Ironsights component as jumpAmt, which needs
 * playerObj set before Start caches the components.
 */
using UnityEngine;

public class CameraKick : MonoBehaviour
{
    [HideInInspector] public GameObject gun;
	[HideInInspector] public GameObject playerObj;
	[HideInInspector] public GameObject weaponObj;

	private Transform myTransform;
	
	private FPSRigidBodyWalker FPSWalkerComponent;
    private Ironsights IronsightsComponent;
	[HideInInspector] public FPSPlayer FPSPlayerComponent;
	private Animation AnimationComponent;
	
	[HideInInspector] public float CameraYawAmt;
	[HideInInspector] public float CameraPitchAmt;
	[HideInInspector] public float CameraRollAmt;
	
	[HideInInspector] public Vector3 bobAngles = new Vector3(0,0,0);

    private float returnSpeed = 4f;
	
	// Land Bounce
    private bool landState;
    private float landStartTime;
    private float landElapsedTime; 
    private float landTime = 0.35f;
    private float landAmt = 20f;
    private float landValue;
	
	// Gun Down
	private float gunDown;

	// Damping
    [HideInInspector] public float dampOriginX;
    [HideInInspector] public float dampOriginY;
    private Vector3 tempLerpPos;
    private Vector3 dampVel;
    private float camSmoothSpeed = 0.075f;
    private float lerpSpeedAmt;

	// Lean
	private Transform playerObjTransform;
	private Transform mainCameraTransform;
	private bool leanState;
	private Vector3 targetPos;

	// Strafe
	private float strafeRollAmt;



    void Start()
	{
		myTransform = transform;
		playerObjTransform = playerObj.transform;
		mainCameraTransform = Camera.main.transform;

		FPSWalkerComponent 	= playerObj.GetComponent<FPSRigidBodyWalker>();
		IronsightsComponent 	= playerObj.GetComponent<Ironsights>();
		FPSPlayerComponent 	= playerObj.GetComponent<FPSPlayer>();
		AnimationComponent 	= GetComponent<Animation>();
	}

    void LateUpdate()
	{
        // All work is skipped while paused or on a zero-length frame, so SmoothDamp and the
        // deltaTime-scaled sums never run without elapsed time.
        if(Time.timeScale > 0 && Time.deltaTime > 0)
		{
			// Reset The Camera Next Frame
			// This will Let an additive camera to work
			if(!AnimationComponent.isPlaying)
			{
				CameraPitchAmt = 0;
				CameraYawAmt 	= 0;
				CameraRollAmt = 0;
			}

			// Check if the player is attached or not
			if
			(
			(FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == null) 
			|| (!FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == FPSWalkerComponent.mainObj.transform)
			)
			{
				// The smoothing time moves toward 0.075 s while the player hierarchy has its
				// expected parent, and toward 0.025 s otherwise. MoveTowards limits the change to
				// deltaTime per frame.
				lerpSpeedAmt = Mathf.MoveTowards(lerpSpeedAmt, camSmoothSpeed, Time.deltaTime);
			}
			else
			{
				lerpSpeedAmt = Mathf.MoveTowards(lerpSpeedAmt, 0.025f, Time.deltaTime);
			}

			// Damping
			targetPos = (playerObjTransform.position + (playerObjTransform.right * FPSWalkerComponent.leanPos));
			tempLerpPos = Vector3.SmoothDamp(tempLerpPos, targetPos, ref dampVel, lerpSpeedAmt, Mathf.Infinity , Time.deltaTime);
			Vector3 targetPos2 = tempLerpPos + playerObjTransform.right * dampOriginX + new Vector3(0, dampOriginY, 0);
			// The camera's parent and the camera get the same world position, so the parent adds
			// no offset to the camera.
			mainCameraTransform.parent.transform.position = targetPos2;
			mainCameraTransform.position = targetPos2;

			
			// Check the return speed
			// Moves Faster on Start
			if(Time.timeSinceLevelLoad < 1)
			{
				// For the first second after a level loads, rotation returns eight times faster
				// (32 instead of 4).
				returnSpeed = 32;
			}
			else
			{
				returnSpeed = 4;
			}

            // Check the strafe mode
            if (FPSWalkerComponent.sprintActive)
            {
                strafeRollAmt = IronsightsComponent.sprintStrafeRoll;
            }
            else
            {
                strafeRollAmt = IronsightsComponent.walkStrafeRoll;
            }

            // Rotation Interpolation
            myTransform.localRotation = Quaternion.Slerp(myTransform.localRotation, Quaternion.identity, Time.deltaTime * returnSpeed) ;

			// Applying Camera Kick Rotation
			Vector3 newAngles = new Vector3   (
                                               mainCameraTransform.localEulerAngles.x - bobAngles.x + CameraPitchAmt * Time.deltaTime * 75,
                                               mainCameraTransform.localEulerAngles.y + bobAngles.y + CameraYawAmt * Time.deltaTime * 75, 
                                               mainCameraTransform.localEulerAngles.z - bobAngles.z + CameraRollAmt * Time.deltaTime * 75 - FPSWalkerComponent.leanAmt * 3 * Time.deltaTime * returnSpeed - (FPSWalkerComponent.inputX * strafeRollAmt) * Time.deltaTime * returnSpeed
                                               );

            // Kick is scaled by deltaTime*75, so a CameraPitchAmt of 1 at 60 fps adds 1.25 degrees
            // this frame. Bob is subtracted on x and z but added on y. Lean and sideways input
            // times the strafe roll tilt only the z axis.
            mainCameraTransform.localEulerAngles = newAngles;


			// Landing
			landElapsedTime = Time.time - landStartTime;
			// Check Fall Time
            if (FPSWalkerComponent.fallingDistance < 1.25f && !FPSWalkerComponent.jumping)
            {
                // landStartTime is stamped only on the first grounded frame (fall distance under
                // 1.25 and not jumping), so elapsed time counts from touchdown.
                if(!landState)
				{
					landStartTime = Time.time;
					landState = true;
				}
            }
            else
            {
                if(landState)
				{
					if(landElapsedTime >= landTime)
					{
						// landState clears only once the player is airborne again and the previous
						// dip has finished, so the next touchdown restarts the timer.
						landState = false;
					}
				}
            }

			// Apply Landing Amount
            if (landElapsedTime < landTime)
            {
                // Over the 0.35 s dip, landValue falls at 20 per second for the first half and
                // rises for the second half. That reaches about -3.5 at the midpoint, and the
                // value snaps to 0 afterwards.
                if (landElapsedTime > landTime / 2)
                {
				    landValue += landAmt * Time.deltaTime;
				}
				else
				{
					landValue -= landAmt * Time.deltaTime;
				}
            }
            else
			{
				landValue = 0;
			}
			
			// Apply Gun Down
			if(!FPSPlayerComponent.zoomed)
			{
				// The dip reaches the weapon at 1/96 of landValue, or 1/192 while zoomed, so about
				// -0.036 at the bottom when not zoomed.
				gunDown = landValue / 96;
			} 
			else
			{
				gunDown = landValue / 192;
			}
			
			IronsightsComponent.jumpAmt = gunDown;
		}
	}
}
