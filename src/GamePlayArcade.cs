/*
 * Manages cue ball placement and the camera around each shot. During placement, Update parks the
 * ball and camera, and OnGUI (offline only) starts a glide of the camera to distance behind the
 * ball. When the glide ends, the ball gets physics and the stick is placed. After a hit, with
 * ballhitflag set from outside, Update polls all balls until they stop and moves the camera to
 * distance from the cue ball. It then puts the stick back behind the ball and hands control to
 * UserControl2. Both phases share the camera and ball, and the flags decide which phase moves them
 * each frame.
 */
using UnityEngine;

public class GamePlayArcade : MonoBehaviour {

	public GameObject stick,test,clone,maincamera,whiteball;
	
	public GameObject[] allballs;
	public Transform [] boundry;
	public GameObject topCamera;
	public Transform table;
	public UserControl2 userControl;
	
	public float distance;
	public float camFwdspeed;
	
	Vector3 start_Camera_rotation = new Vector3(20,0,0);
	Vector3 start_Camera_position = new Vector3(-3,11,-45);
	public Vector3 start_Ball_startpos;
	Vector3 initial_dir;
	Vector3 initial_pos;
	
	public Vector3 angular_velocity;
	Vector3 rad_vector;
	Vector3 contact_point;
	Vector3 cam_foulpos;
	
	public bool startflag,foulflag,ballplacement,setCameraflag;
	bool ballinhand,moveCameraback,moveCamerafwd;
	public bool ballhitflag,stopped;
	
	public PhysicMaterial ball_Material;
	
	public bool playerFirstShot;
	public bool firstTime;
	
	Vector3[] screenpos = new Vector3[6];
	
	float ball_Plusx_limit = 4.0f;
	float ball_Minusx_limit = -10.5f;
	float ball_Plusz_limit = -10.23f;
	float ball_Minusz_limit = -16.8f;
	public int network;
	private float MouseX;
	private float MouseY;
	private float speed;
	bool positionfixed;
	bool done;

	void Awake()
	{
		network = PlayerPrefs.GetInt("Network");
		// firstTime defaults to false, so this block runs on Awake and leaves it false.
		if(!firstTime)
		{
			firstTime=false;
			
			ballplacement=true;
			startflag=true;
			Application.targetFrameRate=30;
			GameObject.Find("Stick_pivotcenter/User_stick/stick").renderer.enabled=false;
			// Making the ball kinematic without gravity keeps it where placement puts it until the
			// camera glide finishes.
			whiteball.rigidbody.useGravity=false;
			whiteball.rigidbody.isKinematic=true;
			whiteball.transform.rotation=Quaternion.identity;
		}
	}

	void Update () 
	{
		if(ballplacement)
		{
			if(startflag)
			{
				// Only with Network 0 is the ball reset to the start position that
				// LevelManager.Init supplies.
				if(PlayerPrefs.GetInt("Network")==0)
				{
					whiteball.transform.position = start_Ball_startpos;
				}
				
				// Rotating (0,0,-12) by a 20 degree pitch gives about (0, 4.1, -11.3), so the
				// camera sits above and behind the ball.
				maincamera.transform.position = Quaternion.Euler(start_Camera_rotation.x,start_Camera_rotation.y,0)*new Vector3(0,0,-12)+whiteball.transform.position;
				maincamera.transform.eulerAngles = start_Camera_rotation;
				startflag=false;
			}
			else if(foulflag)
			{
			}
			
			if(Input.GetMouseButtonDown(0))
			{
			}
			else if(Input.GetMouseButton(0) && ballinhand && !setCameraflag)
			{
			}
			
			
			// Raised once by OnGUI. MoveTowards moves 0.5 units a frame and lands exactly on the
			// target once within a step, so the equality check ends the glide. Physics, the play
			// material and the stick then take over and placement ends.
			if(setCameraflag)
			{
				Vector3 tempvector = Quaternion.Euler(start_Camera_rotation.x,start_Camera_rotation.y,0)*new Vector3(0,0,-distance)+whiteball.transform.position;
				maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position,tempvector, 0.5f);

				if(maincamera.transform.position == tempvector)
				{
					setCameraflag=false;
					ballinhand=false;
					whiteball.rigidbody.isKinematic=false;
					whiteball.rigidbody.useGravity=true;
					stickpos();
					ballplacement=false;
					whiteball.collider.sharedMaterial = ball_Material;
				}
			}
		}
		
		if(ballhitflag)
		{
			if(!stopped)
			{
				// While balls move, pick the camera correction: farther than 20 units from the cue
				// ball means forward, otherwise back. Both head for the same point in
				// afterhit_setdirection.
				Check();
				if((maincamera.transform.position-whiteball.transform.position).magnitude > 20.0f)
				{
					moveCamerafwd = true;
					moveCameraback = false;
				}
				else if((maincamera.transform.position-whiteball.transform.position).magnitude <= 20.0f)
				{
					moveCamerafwd = false;
					moveCameraback = true;
				}
				else
				{
					moveCamerafwd = false;
					moveCameraback = false;
				}
			}
			else if(stopped)
			{
				
				// The camera keeps adjusting until its flags clear, and only then is the stick
				// rebuilt, so the next shot waits for the camera.
				if(moveCamerafwd || moveCameraback)
				{
					afterhit_setdirection();
				}
				else
				{
					ballhitflag=false;
					stopped=false;
					Vector3 forwarddirection = maincamera.transform.TransformDirection(Vector3.forward);
					forwarddirection.y=0;
					stick.transform.rotation = Quaternion.Euler(0,maincamera.transform.eulerAngles.y,0);
					// The stick goes 0.6 units behind the ball along the camera's forward
					// flattened onto the table plane, so it aims where the camera looks.
					stick.transform.position = new Vector3(whiteball.transform.position.x,whiteball.transform.position.y,whiteball.transform.position.z)-(0.6f*forwarddirection.normalized);
					userControl.controlflag=true;
					userControl.stickShiftdistance = 0;
					// Keeps the camera pitch at least 5 degrees above the stick's and pulls the
					// camera to 0.6 units behind the ball along the stick.
					if(maincamera.transform.eulerAngles.x < (stick.transform.eulerAngles.x+5.0f))
					{
						maincamera.transform.rotation = Quaternion.Euler((stick.transform.eulerAngles.x+5.0f),maincamera.transform.eulerAngles.y,0);
						maincamera.transform.position = whiteball.transform.position-0.6f*stick.transform.forward;
					}
				}
				return;
			}
		}
	}
	
	void afterhit_setdirection()
	{
		// The target is the point distance from the ball on the line toward the current camera, so
		// only the range changes while the view turns 0.01 per frame toward the ball. A flag
		// clears only when both position and forward reach their targets.
		Vector3 finalPos = whiteball.transform.position-distance*(whiteball.transform.position-maincamera.transform.position).normalized;
		Vector3 finalDir = (whiteball.transform.position-maincamera.transform.position).normalized;
		if(moveCamerafwd)
		{
			maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward,(finalDir),0.01f);
			maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position,finalPos,camFwdspeed);
			if(maincamera.transform.position == finalPos && maincamera.transform.forward == finalDir)
			{
				moveCamerafwd=false;
			}
		}
		else if(moveCameraback)
		{
			maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward,(whiteball.transform.position-maincamera.transform.position).normalized,0.01f);
			maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position,finalPos,camFwdspeed);
			if(maincamera.transform.position == finalPos && maincamera.transform.forward == finalDir)
			{
				moveCameraback=false;
			}
		}
	}

	void stickpos()
	{
		// Uses the stick's current forward, so the stick keeps its heading and is only moved
		// behind the ball.
		stick.transform.position = whiteball.transform.position-0.6f*stick.transform.forward;
		GameObject.Find("/Stick_pivotcenter/User_stick").GetComponent<UserControl2>().enabled=true;
		stick.active=true;
	}
	
	bool moveCamera()
	{
		return false;
	}
	
	bool Check()
	{
		// stopped becomes true only if every ball moves at 0.1 or slower; the first faster ball
		// breaks the loop. With an empty array, stopped keeps its old value.
		foreach(GameObject balls in allballs)
		{
			if(balls.rigidbody.velocity.magnitude > 0.1f)
			{
				stopped = false;
				break;
			}
			else
			{
				stopped = true;
			}
		}
		return stopped;
	}
	
	void BallInHand()
	{
		// Moves the cue ball by touch while the top camera shows the table, then clamps it to x
		// -10.98..5.15 and z -16.71..-10.58.
		if(!topCamera.camera.enabled)
		{
			topCamera.camera.enabled=true;
			maincamera.camera.enabled=false;
		}
		whiteball.rigidbody.isKinematic = true;
		
		float minx = -10.98077f;
		float maxx = 5.145918f;
		float minz = -16.70947f;
		float maxz = -10.58064f;
		if (Input.GetMouseButton(0) ) {
			// Without exactly one touch, the deltas and speed from the last touch frame are used
			// again.
			if(Input.touchCount==1)
			{
				MouseX = Input.GetTouch(0).deltaPosition.x;
            	MouseY = Input.GetTouch(0).deltaPosition.y;
				speed=0.1f;
			}
            // Each sign quadrant of the delta maps to a move in the ball's local space, and a zero
            // on either axis matches no branch, so the ball stays put. Example: delta (-4,-2) at
            // speed 0.1 translates by (-0.2, 0, 0.4).
            if (MouseX < 0 && MouseY < 0)
            {
                whiteball.transform.Translate(-speed * Mathf.Abs(MouseY), 0, speed * Mathf.Abs(MouseX));
            }
            else if (MouseX > 0 && MouseY > 0)
            {
                whiteball.transform.Translate(speed * Mathf.Abs(MouseY), 0, -speed * Mathf.Abs(MouseX));
            }
            else if (MouseX > 0 && MouseY < 0)
            {
                whiteball.transform.Translate(-speed * Mathf.Abs(MouseY), 0, -speed * Mathf.Abs(MouseX));
            }
            else if (MouseX < 0 && MouseY > 0)
            {
                whiteball.transform.Translate(speed * Mathf.Abs(MouseY), 0, speed * Mathf.Abs(MouseX));
            }
        }
						
		if(whiteball.transform.position.x <= minx )
		{
			whiteball.transform.position = new Vector3(minx,whiteball.transform.position.y,whiteball.transform.position.z);
		}
		if(whiteball.transform.position.x >= maxx)
		{
			whiteball.transform.position = new Vector3(maxx,whiteball.transform.position.y,whiteball.transform.position.z);
		}
		if(whiteball.transform.position.z <= minz)
		{
			whiteball.transform.position = new Vector3(whiteball.transform.position.x,whiteball.transform.position.y,minz);
		}
		if(whiteball.transform.position.z >= maxz)
		{
			whiteball.transform.position = new Vector3(whiteball.transform.position.x,whiteball.transform.position.y,maxz);
		}
	}
	private bool Confirm()
	{
		return positionfixed;
	}
	void OnGUI()
	{
		// Offline only. done makes the switch from the top camera to the main camera, and the
		// start of the glide, happen once.
		if(network==0)
		{
			if(ballplacement)
			{
				if(!done)
				{
					setCameraflag=true;
					topCamera.camera.enabled=false;
					maincamera.camera.enabled=true;
					whiteball.rigidbody.isKinematic=false;
					done=true;
				}
			}
		}
	}
}
