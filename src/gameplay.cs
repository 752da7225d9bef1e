/*
 * Runs the cue-ball placement phase and moves the camera around each shot. Placement starts in
 * Awake with a kinematic white ball, and Update lets a touch drag move it within limits. Once
 * OnGUI sees Confirm(), it sets setCameraflag; Update then glides the camera behind the ball,
 * restores physics and places the stick through stickpos. While ballhitflag is set, Update polls
 * Check until every ball is slow and eases the camera with afterhit_setdirection. It then realigns
 * the stick and camera and re-enables UserControl.
 */
using System;
using UnityEngine;

[Serializable]
public class gameplay : MonoBehaviour
{
	public GameObject stick;

	public GameObject test;

	public GameObject clone;

	public GameObject maincamera;

	public GameObject whiteball;

	public GameObject[] allballs;

	public Transform[] boundry;

	public GameObject topCamera;

	public Transform table;

	public UserControl userControl;

	public ball_fixposscript fixedheight;

	public float distance;

	public float camFwdspeed;

	/// <summary>
	/// Start position for the white ball, applied only when the "Network" preference is 0.
	/// </summary>
	private Vector3 start_Ball_startpos = new Vector3(-3, -0.4905274f, -13);

	private Vector3 start_Camera_rotation = new Vector3(20, 0, 0);

	private Vector3 start_Camera_position = new Vector3(-3, 11, -45);

	private Vector3[] screenpos = new Vector3[6];

	private Vector3 initial_dir;

	private Vector3 initial_pos;

	public Vector3 angular_velocity;

	private Vector3 rad_vector;

	private Vector3 contact_point;

	private Vector3 cam_foulpos;

	private float ball_Plusx_limit = 4f;

	private float ball_Minusx_limit = -10.5f;

	private float ball_Plusz_limit = -10.23f;

	private float ball_Minusz_limit = -16.8f;

	public bool startflag;

	public bool foulflag;

	public bool ballplacement;

	private bool ballinhand;

	public bool setCameraflag;

	private bool moveCameraback;

	private bool moveCamerafwd;

	public bool ballhitflag;

	public bool stopped;

	public PhysicMaterial ball_Material;

	public bool playerFirstShot;

	public SenderReceiver senderreceiver;

	public bool firstTime;

	public int network;

	public bool positionfixed;

	private bool done;

	public virtual void Awake()
	{
		// network is read once here, while Update and stickpos re-read the preference directly.
		network = PlayerPrefs.GetInt("Network");
		if (!firstTime)
		{
			firstTime = false;
			// Placement mode: the stick is hidden, and the white ball stays kinematic without
			// gravity until the camera has settled.
			ballplacement = true;
			startflag = true;
			Application.targetFrameRate = 30;
			GameObject.Find("Stick_pivotcenter/User_stick/stick").renderer.enabled = false;
			whiteball.rigidbody.useGravity = false;
			whiteball.rigidbody.isKinematic = true;
			whiteball.transform.rotation = Quaternion.identity;
		}
	}

	public virtual void Update()
	{
		Vector3 new_pos;
		if (ballplacement)
		{
			if (startflag)
			{
				if (PlayerPrefs.GetInt("Network") == 0)
				{
					whiteball.transform.position = start_Ball_startpos;
				}
				// The camera starts 12 units behind the ball at the 20° pitch of
				// start_Camera_rotation.
				maincamera.transform.position = Quaternion.Euler(start_Camera_rotation.x, start_Camera_rotation.y, 0) * new Vector3(0, 0, -12) + whiteball.transform.position;
				maincamera.transform.eulerAngles = start_Camera_rotation;
				startflag = false;
			}
			// A press arms dragging, and later frames with the button held move the ball. Dragging
			// stops once setCameraflag is set and never happens when network is non-zero.
			if (Input.GetMouseButtonDown(0))
			{
				ballinhand = true;
			}
			else if (Input.GetMouseButton(0) && ballinhand && !setCameraflag && network == 0)
			{
				BallInHand();
			}
			if (setCameraflag)
			{
				// The camera moves at most 0.5 per frame toward the point `distance` behind the
				// ball. Only exact arrival ends placement, which restores physics, the stick and
				// the ball's physic material.
				new_pos = Quaternion.Euler(start_Camera_rotation.x, start_Camera_rotation.y, 0) * new Vector3(0, 0, -distance) + whiteball.transform.position;
				maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, new_pos, 0.5f);
				if (maincamera.transform.position == new_pos)
				{
					setCameraflag = false;
					ballinhand = false;
					whiteball.rigidbody.isKinematic = false;
					whiteball.rigidbody.useGravity = true;
					stickpos();
					ballplacement = false;
					whiteball.collider.sharedMaterial = ball_Material;
				}
			}
		}
		if (ballhitflag)
		{
			if (!stopped)
			{
				// While any ball moves, Check updates stopped, and the camera mode is chosen each
				// frame: farther than 20 from the white ball means forward, otherwise back.
				Check();
				if ((maincamera.transform.position - whiteball.transform.position).magnitude > 20)
				{
					moveCamerafwd = true;
					moveCameraback = false;
				}
				else if ((maincamera.transform.position - whiteball.transform.position).magnitude <= 20)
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
			else if (stopped)
			{
				// After the balls stop, the camera keeps easing until afterhit_setdirection clears
				// both flags, and only then is the next turn set up.
				if (moveCamerafwd || moveCameraback)
				{
					afterhit_setdirection();
				}
				else
				{
					ballhitflag = false;
					stopped = false;
					// The stick goes 0.6 behind the ball along the camera's flattened forward,
					// turned to the camera's yaw. The camera's pitch is raised to at least the
					// stick's pitch plus 5, and when networked the pose is sent.
					Vector3 temp = maincamera.transform.TransformDirection(Vector3.forward);
					temp.y = 0;
					stick.transform.rotation = Quaternion.Euler(0, maincamera.transform.eulerAngles.y, 0);
					stick.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y, whiteball.transform.position.z) - 0.6f * temp.normalized;
					userControl.controlflag = true;
					userControl.stickShiftdistance = 0;
					if (!(maincamera.transform.eulerAngles.x >= stick.transform.eulerAngles.x + 5))
					{
						maincamera.transform.rotation = Quaternion.Euler(stick.transform.eulerAngles.x + 5, maincamera.transform.eulerAngles.y, 0);
						maincamera.transform.position = whiteball.transform.position - 0.6f * stick.transform.forward;
					}
					if (PlayerPrefs.GetInt("Network") != 0)
					{
						senderreceiver.SendTransform();
					}
				}
			}
		}
	}

	public virtual void afterhit_setdirection()
	{
		// setter lies on the ball–camera line, `distance` from the ball. The camera moves
		// camFwdspeed per frame toward it and turns its forward by at most 0.01 per frame toward
		// the ball. Each branch clears its flag only when position and forward both match exactly,
		// and the two branches differ only in which flag they clear.
		Vector3 setter = whiteball.transform.position - distance * (whiteball.transform.position - maincamera.transform.position).normalized;
		Vector3 new_dir = (whiteball.transform.position - maincamera.transform.position).normalized;
		if (moveCamerafwd)
		{
			maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward, new_dir, 0.01f);
			maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, setter, camFwdspeed);
			if (maincamera.transform.position == setter && maincamera.transform.forward == new_dir)
			{
				moveCamerafwd = false;
			}
		}
		else if (moveCameraback)
		{
			maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward, (whiteball.transform.position - maincamera.transform.position).normalized, 0.01f);
			maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, setter, camFwdspeed);
			if (maincamera.transform.position == setter && maincamera.transform.forward == new_dir)
			{
				moveCameraback = false;
			}
		}
	}

	public virtual void stickpos()
	{
		// Uses the stick's current forward, so the stick ends 0.6 behind the ball along whatever
		// way it already faces. fixedheight is enabled only offline.
		stick.transform.position = whiteball.transform.position - 0.6f * stick.transform.forward;
		if (PlayerPrefs.GetInt("Network") == 0)
		{
			fixedheight.enabled = true;
		}
		(GameObject.Find("/Stick_pivotcenter/User_stick").GetComponent(typeof(UserControl)) as UserControl).enabled = true;
		stick.active = true;
	}

	public virtual bool moveCamera()
	{
		return false;
	}

	public virtual bool Check()
	{
		// stopped ends true only when every ball moves at 0.1 or slower, since the loop breaks at
		// the first faster one. An empty array leaves stopped unchanged, and the return value is
		// always false.
		foreach (GameObject ball in allballs)
		{
			if (!(ball.rigidbody.velocity.magnitude <= 0.1f))
			{
				stopped = false;
				break;
			}
			else
			{
				stopped = true;
			}
		}
		return false;
	}

	public virtual void BallInHand()
	{
		// Placement is done from the top camera.
		if (!topCamera.camera.enabled)
		{
			topCamera.camera.enabled = true;
			maincamera.camera.enabled = false;
		}
		whiteball.rigidbody.isKinematic = true;
		float x = -10.98077f;
		float x2 = 5.145918f;
		float z = -16.70947f;
		float z2 = -10.58064f;
		float deltaX = 0;
		float deltaY = 0;
		float deltaScale = 0;
		// Only a single touch moves the ball, scaled by 0.1. Across the four sign cases world x
		// moves by 0.1·dy and z by −0.1·dx, so dx 10, dy 5 moves x by +0.5 and z by −1. If either
		// delta is exactly 0, no case matches and the ball stays put.
		if (Input.GetMouseButton(0))
		{
			if (Input.touchCount == 1)
			{
				deltaX = Input.GetTouch(0).deltaPosition.x;
				deltaY = Input.GetTouch(0).deltaPosition.y;
				deltaScale = 0.1f;
			}
			if (!(deltaX >= 0) && !(deltaY >= 0))
			{
				whiteball.transform.Translate(-deltaScale * Mathf.Abs(deltaY), 0, deltaScale * Mathf.Abs(deltaX), Space.World);
			}
			else if (!(deltaX <= 0) && !(deltaY <= 0))
			{
				whiteball.transform.Translate(deltaScale * Mathf.Abs(deltaY), 0, -deltaScale * Mathf.Abs(deltaX), Space.World);
			}
			else if (!(deltaX <= 0) && !(deltaY >= 0))
			{
				whiteball.transform.Translate(-deltaScale * Mathf.Abs(deltaY), 0, -deltaScale * Mathf.Abs(deltaX), Space.World);
			}
			else if (!(deltaX >= 0) && !(deltaY <= 0))
			{
				whiteball.transform.Translate(deltaScale * Mathf.Abs(deltaY), 0, deltaScale * Mathf.Abs(deltaX), Space.World);
			}
		}
		// Clamps the ball to x in [-10.98, 5.15] and z in [-16.71, -10.58].
		if (!(whiteball.transform.position.x > x))
		{
			whiteball.transform.position = new Vector3(x, whiteball.transform.position.y, whiteball.transform.position.z);
		}
		if (!(whiteball.transform.position.x < x2))
		{
			whiteball.transform.position = new Vector3(x2, whiteball.transform.position.y, whiteball.transform.position.z);
		}
		if (!(whiteball.transform.position.z > z))
		{
			whiteball.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y, z);
		}
		if (!(whiteball.transform.position.z < z2))
		{
			whiteball.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y, z2);
		}
	}

	public virtual bool Confirm()
	{
		return positionfixed;
	}

	public virtual void OnGUI()
	{
		// Fires at most once, because done is private and only ever set to true here.
		if (network == 0 && ballplacement && Confirm() && !done)
		{
			setCameraflag = true;
			topCamera.camera.enabled = false;
			maincamera.camera.enabled = true;
			whiteball.rigidbody.isKinematic = false;
			done = true;
		}
	}
}
