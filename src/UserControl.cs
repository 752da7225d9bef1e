/*
 * Runs the player's cue in a pool game: aiming, spin, power, the shot itself and the predicted
 * first contact. Update reads mouse or touch input and moves the camera and stick, releases the
 * shot, then projects the aim line to place a ghost ball and guide lines. LateUpdate keeps the
 * stick and the hiddenPoint aim object behind the white ball while aiming. OnGUI draws the camera
 * button and the spin disc, which offsets the stick. After a shot, controlflag is false and
 * FixedUpdate replaces the physics result at the predicted contact with the directions worked out
 * while aiming.
 */
using System;
using UnityEngine;
[Serializable]
public class UserControl : MonoBehaviour
{
	
	private GameObject stickParent;
	private GameObject stick;
	private GameObject whiteBall;
	private GameObject userCamera;
	private GameObject topCamera;
	private GameObject hiddenPoint;
	public GameObject targetObject;
	public GameObject testBall;
	private Transform startPoint;
	private Transform endPoint;
	public gameplay control;
	public bool activateTopCamera;
	private Ray ray;
	private Vector3 storedhitPosition;
	public LayerMask ignoreLayer;
	public Collider boundryCollider;
	public Texture whiteTexture;
	public Texture redTexture;
	public Texture2D whiteArrow;
	public Texture2D greenArrow;
	/// <summary>
	/// Layout of the on-screen spin disc (white texture) and its marker (red texture); Awake
	/// rescales these from a 754-pixel-wide reference layout.
	/// </summary>
	private float whiteTxpos = 20;
	private float whiteTypos = 650;
	private float whiteTwidth = 100;
	private float redTwidth = 30;
	/// <summary>
	/// Disc centre and marker top-left corner, in GUI coordinates (origin top-left, y down).
	/// </summary>
	private Vector2 centerPoint;
	private Vector2 redPoint;
	private float targetHitangle;
	public bool controlflag;
	private bool displaySpinflag;
	private bool stickMoveflag;
	private bool stickSpinflag;
	private bool ballHitflag;
	private bool boundryHitflag;
	/// <summary>
	/// Four camera positions and matching Euler angles set in Awake; the shot stores an index into
	/// them in cameraposnumber.
	/// </summary>
	public Vector3[] cameraTargetpos = new Vector3[4];
	public Vector3[] cameraTargetangle = new Vector3[4];
	/// <summary>
	/// Predicted white-ball centre at first contact (the ghost ball), set each aiming frame and
	/// read by FixedUpdate after the shot.
	/// </summary>
	private Vector3 beforeHitwballpos;
	private Vector3 beforeHitballpos;
	private Vector3 afterHitwballdirection;
	private Vector3 afterHitballdirection;
	private Vector3 boundryHitnormal;
	private Vector3 wballVelocity;
	private float beforeHitwballdistance;
	public Quaternion currentRotation = Quaternion.identity;
	/// <summary>
	/// hitPower is the pull-back distance that sets shot strength; it can stay above
	/// stickShiftdistance while the stick is pushed forward again.
	/// </summary>
	private float powerFactor;
	public float stickShiftdistance;
	private float hitPower;
	public int cameraposnumber;
	public AudioClip stickHit;
	private Matrix4x4 matrixBackup;
	private float xSpeed = 200;
	private float ySpeed = 200;
	private float resetTime = 1f;
	private float startX;
	private float startY;
	float x = 0.0f;
	float y = 0.0f;
	Quaternion rotation;
	private float width;
	private float height;
	public GameControl gamecontrol;
	public bool playerFirstShot;
	public SenderReceiver senderreceiver;
	private bool firstTime = true;
	public Transform leftArrow;
	public Transform ArrowRight;
	public Transform ArrowLeft;
	private float length;
	private int network;
	private Vector3 startPosition;
	private Vector3 linedirection;
	private Vector3 afterhitPosition;

	public Transform line;
	public Transform line2;
	public Transform mainLine;

	public GameObject horizontalHand;
	public GameObject TopToDownAn;
	public bool horizontalTute;
	private float widthFactor;
	private float heightFactor;
    
	public Transform mainStickParent;
   
	public Transform midPlane;
	public Transform leftPlane;
	public Transform rightPlane;
     
	public LineRenderer mainLineRenderer;
	public LineRenderer secondLineRenderer;
	public Color[] _arrowColors;
	public ArrowColorManager _arrowColorManager;
	public bool mbShowLines = true;
	
	public virtual void Awake()
	{
		// Turn the GuideLines setting off for any stored value of 0 or 1, then force the renderers
		// back on whenever Network is non-zero; mbShowLines is not set back to true there.
		startPoint = gameObject.transform.FindChild("StartPoint");
		endPoint = gameObject.transform.FindChild("EndPoint");
		
		network = PlayerPrefs.GetInt("Network");

        if (PlayerPrefs.GetInt("GuideLines") == 1 || PlayerPrefs.GetInt("GuideLines") == 0)
        {
			line.renderer.enabled = false;
			line2.renderer.enabled = false;
			mainLine.renderer.enabled = false;
			testBall.renderer.enabled = false;
			mainLineRenderer.enabled = false;
			secondLineRenderer.enabled = false;
			mbShowLines = false;
        }
		if(network != 0)
		{
			line.renderer.enabled = true;
			line2.renderer.enabled = true;
			mainLine.renderer.enabled = true;
			testBall.renderer.enabled = true;
			mainLineRenderer.enabled = true;
			secondLineRenderer.enabled = true;
		}

		width = Screen.width;
		height = Screen.height;
		// Scale factors against a 768x576 reference screen, used for the bottom-left camera button
		// in OnGUI and its hit rect in Update.
		widthFactor = Screen.width / 768f;
		heightFactor = Screen.height / 576f;

		stickParent = GameObject.Find("Stick_pivotcenter");
		stick = GameObject.Find("User_stick");
		whiteBall = GameObject.Find("whiteball");
		userCamera = GameObject.Find("userCamera");
		topCamera = GameObject.Find("topCamera");
		hiddenPoint = GameObject.Find("hiddenpoint");
		controlflag = true;
		whiteTypos = (445 * height) / 566;
		// whiteTxpos is worked out before whiteTwidth is rescaled on the next line, so it uses the
		// initial width of 100. At 754x566 this gives whiteTxpos 654, whiteTypos 445, whiteTwidth
		// 100 and redTwidth 20, so centerPoint is (704, 495) and redPoint is (694, 485).
		whiteTxpos = (754 - whiteTwidth) * (width / 754);
		whiteTwidth = (100 * width) /  754;
		redTwidth = (20 * width) / 754;
		centerPoint = new Vector2(whiteTxpos + (whiteTwidth / 2), whiteTypos + (whiteTwidth / 2));
		redPoint = new Vector2(centerPoint.x - (redTwidth / 2), centerPoint.y - (redTwidth / 2));
		cameraTargetpos = new Vector3[]{new Vector3(-3, 27, -35), new Vector3(25, 27, 0), new Vector3(-3, 27, 30), new Vector3(-30, 27, -3)};
		cameraTargetangle = new Vector3[]{new Vector3(45, 0, 0), new Vector3(45, 270, 0), new Vector3(45, 180, 0), new Vector3(45, 90, 0)};
		matrixBackup = GUI.matrix;
		
		line.renderer.enabled = false;
	}
	
	public virtual void OnGUI()
	{
		width = Screen.width;
		height = Screen.height;
		// Bottom-left button, 50x50 reference pixels. In GUI coordinates it sits at height-50;
		// Update tests the same area with Input.mousePosition, whose origin is bottom-left, so
		// Rect(0,0,...) covers the same corner.
		if (displaySpinflag)
		{
			if (controlflag && !activateTopCamera)
				GUI.Button(new Rect(0, height - (50 * heightFactor), 50 * widthFactor, 50 * heightFactor), string.Empty, style);
			else
				GUI.Button(new Rect(0, height - (50 * heightFactor), 50 * widthFactor, 50 * heightFactor), string.Empty, style);
		}
		centerPoint = new Vector2(whiteTxpos + (whiteTwidth / 2), whiteTypos + (whiteTwidth / 2));
		if (displaySpinflag)
		{
			GUI.DrawTexture(new Rect(whiteTxpos, whiteTypos, whiteTwidth, whiteTwidth), whiteTexture);
			if (!stickSpinflag)
			{
				GUI.DrawTexture(new Rect(redPoint.x, redPoint.y, redTwidth, redTwidth), redTexture);
			}
			else
			{
				// Mouse offset from the disc centre, with y flipped into GUI space (down is
				// positive).
				var direction = new Vector2(Input.mousePosition.x - centerPoint.x, height - Input.mousePosition.y - centerPoint.y);
				// The marker may only move while the pointer stays inside the disc minus half the
				// marker, so it never crosses the rim.
				if (((centerPoint - new Vector2(Input.mousePosition.x, height - Input.mousePosition.y)).magnitude < (whiteTwidth / 2) - (redTwidth / 2)) && Input.GetMouseButton(0))
				{
					var angle = Vector2.Angle(direction, Vector2.right);
					// Cross z equals -direction.y, so a point below the centre gives a negative
					// angle and a negative sine. The stick then moves down in local space, i.e.
					// the cue strikes low on the ball.
					if (Vector3.Cross(new Vector3(direction.x, direction.y, 0), Vector3.right).z < 0)
						angle = -angle;
					// With the stick pitched 25 degrees or more, only points above the disc centre
					// are accepted, so the stick can't be dropped further into the table.
					if(stickParent.transform.eulerAngles.x < 25)
					{
						redPoint = new Vector2(Input.mousePosition.x - redTwidth / 2, height - Input.mousePosition.y - redTwidth / 2);
						// The offset is tiny: a marker 40 pixels from centre moves the stick
						// 40/15000, about 0.0027 units. This off-centre contact produces the spin
						// computed at shot time.
						stick.transform.localPosition = new Vector3(Mathf.Cos(0.017453292f * angle), Mathf.Sin(0.017453292f * angle), 0).normalized * (direction.magnitude / 15000f);
					}
					else if(height - Input.mousePosition.y < centerPoint.y - redTwidth / 2)
					{
						redPoint = new Vector2(Input.mousePosition.x - redTwidth / 2, height - Input.mousePosition.y - redTwidth / 2);
						stick.transform.localPosition = new Vector3(Mathf.Cos(0.017453292f * angle), Mathf.Sin(0.017453292f * angle), 0).normalized * (direction.magnitude / 15000f);
					}
				}
				var hit = new RaycastHit();
				var point = stick.transform.position;
				// Something within 18 units behind the stick: raise the stick at 3 degrees per
				// second (up to 10), and raise the camera so it stays within 10 degrees of the
				// stick. The camera is then placed 20 units behind the ball.
				if (Physics.Raycast(point, -stick.transform.forward, out hit, 18, ignoreLayer.value))
				{
					if (stick.transform.localEulerAngles.x < 10)
						stick.transform.RotateAround(stick.transform.position, stick.transform.right, 3 * Time.deltaTime);
					if (userCamera.transform.eulerAngles.x - stick.transform.eulerAngles.x < 10)
						userCamera.transform.eulerAngles = userCamera.transform.eulerAngles + new Vector3(3 * Time.deltaTime, 0, 0);
					userCamera.transform.position = Quaternion.Euler(userCamera.transform.eulerAngles.x, userCamera.transform.eulerAngles.y, 0) * new Vector3(0, 0, -20) + whiteBall.transform.position;
				}
				// Nothing behind the stick parent's line, so the extra tilt is removed.
				if (!Physics.Raycast(point, -stickParent.transform.forward, out hit, 18, ignoreLayer.value))
				{
					stick.transform.localEulerAngles = new Vector3(0, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
				}
				GUI.DrawTexture(new Rect(redPoint.x, redPoint.y, redTwidth, redTwidth), redTexture);	
			}
		}
		else
		{
			// Spin disc hidden: centre the marker and clear the spin offset every GUI call.
			redPoint = new Vector2(centerPoint.x - (redTwidth / 2), centerPoint.y - (redTwidth / 2));
			stick.transform.localPosition = Vector3.zero;
		}
	}
	
	public virtual void Update()
	{
		// boundry stays a zero-size rect unless controlflag and displaySpinflag are both set, so
		// the later Contains test then excludes nothing.
		var boundry = new Rect();
		var hit = new RaycastHit();
		
		if (controlflag && displaySpinflag)
		{
			boundryCollider.isTrigger = false;
			boundry = new Rect(0, 0, 50 * widthFactor, 50 * heightFactor);
			
			if (!activateTopCamera)
			{

				if (Input.GetMouseButtonUp(0))
				{
					// A release over the camera button swaps cameras and guide-plane widths, then
					// returns, so no other input is handled in that frame.
					if (boundry.Contains(Input.mousePosition))
					{
						activateTopCamera = true;
						userCamera.camera.enabled = false;
						topCamera.camera.enabled = true;
						midPlane.transform.localScale = new Vector3(0.007f, 1, 1);
					    leftPlane.transform.localScale = new Vector3(0.01f, 1, 1);
					    rightPlane.transform.localScale = new Vector3(0.01f, 1, 1);
						return;
						
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
			    {
				    if (boundry.Contains(Input.mousePosition))
				    {
					    activateTopCamera = false;
					    userCamera.camera.enabled = true;
					    topCamera.camera.enabled = false;
				  	    midPlane.transform.localScale = new Vector3(0.002f, 1, 1);
					    leftPlane.transform.localScale = new Vector3(0.014f, 1, 1);
					    rightPlane.transform.localScale = new Vector3(0.014f, 1, 1);
						return;
				    }
			    }
			}
		}

		if (controlflag)
			if (userCamera.camera.enabled == true || topCamera.camera.enabled == true)
			{
				if (!activateTopCamera)
					ray = userCamera.camera.ScreenPointToRay(Input.mousePosition);
				else
					ray = topCamera.camera.ScreenPointToRay(Input.mousePosition);
				// Set only on this path. The final line of Update clears it when control is off or
				// both cameras are disabled.
				displaySpinflag = true;
				// On iPhone a press counts only with exactly one touch; other platforms accept any
				// press.
				if (Input.GetMouseButtonDown(0) && (Application.platform != RuntimePlatform.IPhonePlayer || Input.touchCount == 1))
				{
					// A press on a layer-11 collider other than a SidePlane starts a stick drag.
					// storedhitPosition is the reference point for top-camera power.
					if (Physics.Raycast(ray, out hit, float.PositiveInfinity, ignoreLayer.value) && hit.collider.gameObject.layer == 11 && hit.collider.tag != "SidePlane")
					{
						stickMoveflag = true;
						storedhitPosition = hit.point;
                    
                    
						// One-time offline tutorial: replaces the right-to-left hand prompt with
						// the top-to-down one and records that it was shown.
						if(PlayerPrefs.GetInt("TopToDownAn") == 0 && PlayerPrefs.GetInt("Network") == 0)
						{
							DestroyTut("RightToLeftHand(Clone)");
							Instantiate(TopToDownAn,Vector3.zero,Quaternion.identity);
							PlayerPrefs.SetInt("TopToDownAn",1);
							PlayerPrefs.SetString("Tout","Tutorial_Off");
						}
					}
					else if (Vector2.Distance(new Vector2(Input.mousePosition.x, height - Input.mousePosition.y), centerPoint) < (whiteTwidth / 2))
					{
						stickSpinflag = true;
					}
					else
					{
						stickMoveflag = false;
						stickSpinflag = false;
						redPoint = new Vector2(centerPoint.x - (redTwidth / 2), centerPoint.y - (redTwidth / 2));
						stick.transform.localPosition = Vector3.zero;
					}
				}
				else if(!boundry.Contains(Input.mousePosition))
				{
					if ((Application.platform == RuntimePlatform.IPhonePlayer && Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved )
					    || Application.platform != RuntimePlatform.IPhonePlayer)
					{
						var h = 0f;
						// Drag deltas are halved on screens wider than 1024 pixels.
						if (width <= 1024)
							h = Input.GetAxis("Mouse Y");
						else
							h = Input.GetAxis("Mouse Y") / 2;
                    
						var v = 0f;
						if (width <= 1024)
							v = Input.GetAxis("Mouse X");
						else
							v = Input.GetAxis("Mouse X") / 2;
						if (Input.GetMouseButton(0))
						{
							if (stickMoveflag)
							{
								
								// This ray refreshes hit, which only the top-camera branch reads.
								Physics.Raycast(ray, out hit, float.PositiveInfinity, ignoreLayer.value);
							
								if(!activateTopCamera)	
								{
									// User camera, dragging down pulls the stick back by 0.01 per
									// unit of mouse Y, and hitPower follows it. Dragging up pushes
									// it forward five times faster but leaves hitPower at its
									// peak. Both are clamped to 0–0.15.
									if (h < 0)
									{
										// BackUp
										stickShiftdistance = stickShiftdistance + Mathf.Abs(0.01f * Input.GetAxis("Mouse Y"));
										stickShiftdistance = Mathf.Clamp(stickShiftdistance, 0, 0.15f);
										stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, -stickShiftdistance);
										hitPower = stickShiftdistance;
									}
									else if (h > 0)
									{
										// Down
										stickShiftdistance = stickShiftdistance - (0.050f * Input.GetAxis("Mouse Y"));
										stickShiftdistance = Mathf.Clamp(stickShiftdistance, 0, 0.15f);
										stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, -stickShiftdistance);
									}
									else if (h == 0)
									{
										// With no vertical movement, hitPower decays by 0.01 per
										// second but never below the current pull-back.
										hitPower = hitPower - (0.01f * Time.deltaTime);
										hitPower = Mathf.Clamp(hitPower, stickShiftdistance, 0.15f);
									}
									
								}
								else
								{
										if (hit.collider == null || hit.collider.tag != "SidePlane")
									    {
											   // diff points from the current pointer hit back to
											   // the press point. Dragging 3 units against the
											   // stick's forward gives diff along forward (angle
											   // 0), so the pull-back is 0.09.
											   var diff = -(hit.point - storedhitPosition);
											   var curDistance = diff.magnitude;
										       if(Vector3.Angle( diff , stick.transform.forward) < 60)
										    {
											   stickShiftdistance = (0.03f * curDistance);
											    stickShiftdistance = Mathf.Clamp(stickShiftdistance, 0, 0.15f);
											    stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, -stickShiftdistance);
											    hitPower = stickShiftdistance;
										    }
										    else if (Vector3.Angle(diff, stick.transform.forward) > 120)
										    {
													stickShiftdistance = -(0.03f * curDistance);
											    stickShiftdistance = Mathf.Clamp(stickShiftdistance, 0, 0.15f);
											    stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, -stickShiftdistance);
											    hitPower = stickShiftdistance;
										    }
                                       }
										else
										{
											// Pointer over a SidePlane: cancel the drag and zero
											// pull-back and power.
											stickMoveflag = false;
											stick.transform.localEulerAngles = new Vector3(0, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
											stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, 0);
											stickShiftdistance = 0;
											hitPower = 0;
										}

								}
								
								
								
							}
							else if (!stickSpinflag)
							{
								// Orbit: x is yaw and y is pitch, both read from the camera. Each
								// unit of mouse movement turns them by 4 degrees (200 × 0.02).
								var angles = userCamera.transform.eulerAngles;
								x = angles.y;
								y = angles.x;
								if (!activateTopCamera)
								{
									x += v * xSpeed * 0.02f;
									// Pitch stays within 0–85 degrees and at least 5 degrees above
									// the stick's pitch, so the camera never drops below the cue.
									y = Mathf.Clamp(y - h * ySpeed * 0.02f, 0f, 85f);
									if(y < stickParent.transform.eulerAngles.x + 5)
										y = stickParent.transform.eulerAngles.x + 5;
									
								}
								else
								{
									
									// Top view: yaw comes from the pointer's screen angle around
									// the hiddenPoint. Pointers within 30 pixels are ignored so
									// the angle stays steady; pitch keeps the camera's value.
									var ballpos = topCamera.camera.WorldToScreenPoint(hiddenPoint.transform.position);
									var finalpos = Input.mousePosition - ballpos;
									if(finalpos.magnitude > 30)
									if(finalpos.y > 0)
              							x = 180 - Vector2.Angle(new Vector2(finalpos.x, finalpos.y), Vector2.right);
									else
										x = 180 + Vector2.Angle(new Vector2(finalpos.x, finalpos.y), Vector2.right);
								}
                            
								Reorient();
							}
						}
					}
				}
            
				if (Input.GetMouseButtonUp(0))
				{
					if (stickMoveflag)
					{
						// A release with less than 0.01 of pull-back returns the stick to rest
						// instead of shooting.
						if (stick.transform.localPosition.z != 0)
						{
							if (stick.transform.localPosition.z < -0.01f)
							{
								boundryCollider.isTrigger = true;
								// Clearing controlflag ends aiming and hands the ball to the
								// contact logic in FixedUpdate.
								controlflag = false;
								var cameraposition = userCamera.transform.forward;
								cameraposition.y = 0;
								// Signed camera yaw from +z: facing +x gives
								// Cross((0,0,1),(1,0,0)).y = 1, so the angle stays +90 and
								// cameraposnumber is 3.
								var angle = Vector3.Angle(cameraposition, Vector3.forward);
								if (Vector3.Cross(Vector3.forward, cameraposition).y < 0)
									angle = -angle;
								if (angle > -45 && angle <= 45)
									cameraposnumber = 0;
								else if (angle > -135 && angle <= -45)
									cameraposnumber = 1;
								else if (angle < -135 || angle >= 135)
									cameraposnumber = 2;
								else if (angle > 45 && angle <= 135)
									cameraposnumber = 3;
                            
								currentRotation.eulerAngles = userCamera.transform.eulerAngles;
								whiteBall.rigidbody.useGravity = true;
								whiteBall.rigidbody.isKinematic = false;
								var temp = 0f;
								// A release with pull-back but zero power still shoots at 0.05.
								if (hitPower <= 0)
									hitPower = 0.05f;
								
								DestroyTut("TopToDown(Clone)");
								DestroyTut("DragStickMessage(Clone)");
								DestroyTut("ReleaseFinger(Clone)");
								
								// Contact with a cushion less than 1 unit away uses a 600
								// multiplier instead of 1500. Offline, a normal shot with power
								// 0.15 and StickPower 1 gives 7 × 0.15 × 1500 = 1575 along the aim
								// when the cushion isn't close.
								if (beforeHitwballdistance < 1 && boundryHitflag)
								{
									var power = 0f;
									if(network == 0)
										if(gamecontrol.breakshot)
											power=8;
										else
											power=10;
									else
										power = 6;
									whiteBall.rigidbody.AddForce(power * hitPower * PlayerPrefs.GetFloat("StickPower") * 600 * hiddenPoint.transform.forward);
									mainStickParent.position = new Vector3(-100, -100, -100);
									// temp records the force without StickPower, for the network
									// message.
									temp = power * hitPower * 600;
                                
									if(network == 0)
										control.enabled = false;
									if(PlayerPrefs.GetInt("Network") != 0)
										senderreceiver.collisionTimes = 0;
									else
										gamecontrol.RemoveUnpausePanel();
									AudioSource.PlayClipAtPoint(stickHit, userCamera.transform.position, PlayerPrefs.GetFloat("gameSound"));
								}
								else
								{
									var power =0f;
									if(network == 0)
										if(gamecontrol.breakshot)
											power=8;
										else
											power=7;
									else
										power = 6;
									whiteBall.rigidbody.AddForce(power * hitPower * PlayerPrefs.GetFloat("StickPower") * 1500 * hiddenPoint.transform.forward);
									mainStickParent.position = new Vector3(-100, -100, -100);
									temp = power * hitPower * 1500;
                                
									if(network == 0)
										control.enabled = false;
									if(PlayerPrefs.GetInt("Network") != 0)
										senderreceiver.collisionTimes = 0;
									else
										gamecontrol.RemoveUnpausePanel();
									AudioSource.PlayClipAtPoint(stickHit, userCamera.transform.position, PlayerPrefs.GetFloat("gameSound"));
								}
                        
								// Parks the ghost ball and guide lines far off the table until the
								// next aiming phase.
								testBall.transform.position = new Vector3(100, 100, 100);
								line.position = new Vector3(100, 100, 100);
								line2.position = new Vector3(100, 100, 100);
								mainLine.position = new Vector3(100, 100, 100);
								mainLine.localScale = new Vector3(mainLine.localScale.x, mainLine.localScale.y, 1);
								mainLine.eulerAngles = new Vector3(0, 0, 0);
								mainLineRenderer.enabled = false;
								secondLineRenderer.enabled = false;
								// Spin is the cross product of the stick's offset from the ball
								// centre with its forward direction. A stick moved low by the spin
								// disc gives a horizontal axis and backspin-like rotation.
								Physics.Raycast(stick.transform.position, stick.transform.forward, out hit);
								var distance = hit.point - whiteBall.transform.position; 
								var cross = Vector3.Cross(distance, 100 * stick.transform.TransformDirection(Vector3.forward));
                            
								whiteBall.rigidbody.angularVelocity = cross;
                        
								// Message layout: aim direction xyz, angular velocity xyz, then
								// force magnitude.
								var messagearr = new float[]{hiddenPoint.transform.forward.x, hiddenPoint.transform.forward.y, hiddenPoint.transform.forward.z, cross.x, cross.y, cross.z, temp};
								if(PlayerPrefs.GetInt("Network") != 0)
									senderreceiver.SendVelocityAngularVelocity(messagearr);
								
								// Hides the cue mesh; LateUpdate shows it again once controlflag
								// is back on.
								GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = false;
								
								control.ballhitflag = true;
								stickSpinflag = false;
								stickMoveflag = false;
								if(PlayerPrefs.GetInt("Network") == 0)
									gamecontrol.counting = true;
								if(!playerFirstShot)
									playerFirstShot = true;	
							}
							else
							{
								stick.transform.localEulerAngles = new Vector3(0, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
								stick.transform.localPosition = new Vector3(stick.transform.localPosition.x, stick.transform.localPosition.y, 0);
								stickShiftdistance = 0;
								hitPower = 0;
								return;
							}
						}
					}
				}
			
				if (controlflag)
				{
				
					hit = new RaycastHit();
                  
					// If the aim runs into a cushion that is within 0.7 units of the ball (along
					// the cushion normal), there's no room to predict, so guides are hidden and
					// the ghost ball sits on the white ball.
					if (Physics.Raycast(whiteBall.transform.position, hiddenPoint.transform.forward, out hit, Mathf.Infinity, ignoreLayer.value) && hit.collider.tag == "board")
					{	
						if (Physics.Raycast(whiteBall.transform.position, -hit.normal, out hit, Mathf.Infinity, ignoreLayer.value))
						{
							if (hit.distance <= 0.7f)
							{
								line2.position = new Vector3(100, 100, 100);
								line.position = new Vector3(100, 100, 100);
								mainLine.position = new Vector3(100, 100, 100);
								mainLineRenderer.enabled = false;
								secondLineRenderer.enabled = false;
								testBall.transform.position = whiteBall.transform.position;
								return;
							}
						}
					}
               
					// The sphere cast radius is just under 0.5, the half-unit radius implied by
					// the contact maths below.
					if (Physics.SphereCast(whiteBall.transform.position, 0.498f, hiddenPoint.transform.forward, out hit, Mathf.Infinity, ignoreLayer.value))
					{
						var ballhitangle = 0f;
						targetObject = hit.collider.gameObject;
						if (hit.collider.tag == "ball" || hit.collider.tag == "AIBall" || hit.collider.tag == "8Ball")
						{
							ballHitflag = true;
							boundryHitflag = false;
							var targetcenter = new Vector3();
							var incomingdirection = new Vector3();
							incomingdirection = hiddenPoint.transform.forward;
							targetcenter = hit.transform.position - whiteBall.transform.position;
							ballhitangle = 0.017453292f * Vector3.Angle(targetcenter, incomingdirection);
							// Ghost ball distance along the aim is d·cosθ − √(1 − (d·sinθ)²),
							// where 1 is the centre-to-centre distance at contact. Example: target
							// 3 units dead ahead gives 3 − 1 = 2.
							beforeHitwballpos = whiteBall.transform.position + ((targetcenter.magnitude * Mathf.Cos(ballhitangle) - Mathf.Sqrt(1 - (targetcenter.magnitude * Mathf.Sin(ballhitangle)) * (targetcenter.magnitude * Mathf.Sin(ballhitangle)))) * hiddenPoint.transform.forward);
							
							afterHitballdirection = (hit.transform.position - beforeHitwballpos).normalized;
							// The white ball leaves perpendicular to the object ball's path. The
							// sign picked below keeps it within 90 degrees of the aim.
							afterHitwballdirection = Vector3.Cross((hit.transform.position - beforeHitwballpos), Vector3.up);
                        
							targetHitangle = Vector3.Angle(hiddenPoint.transform.forward, afterHitwballdirection);
							if (targetHitangle < 90)
								afterHitwballdirection = Vector3.Cross((hit.transform.position - beforeHitwballpos), Vector3.up);
							else if (targetHitangle > 90)
								afterHitwballdirection = -Vector3.Cross((hit.transform.position - beforeHitwballpos), Vector3.up);
							else
								afterHitwballdirection = -hiddenPoint.transform.forward;
							targetHitangle = Vector3.Angle(hiddenPoint.transform.forward, afterHitwballdirection);
							// Converted to radians for FixedUpdate, which gives the object ball
							// speed × sin and the white ball speed × cos. For example, a 60°
							// white-ball deflection gives 0.87 and 0.5.
							targetHitangle = 0.017453292f * targetHitangle;
                        
							testBall.transform.position = beforeHitwballpos;
							startPosition = beforeHitwballpos;
							linedirection = afterHitwballdirection;
							line.position = testBall.transform.position;
							line.LookAt(line.position + afterHitwballdirection * 2);
							if(mbShowLines)
							{
								secondLineRenderer.enabled = true;
								secondLineRenderer.SetPosition(0,targetObject.transform.position);
								// Object-ball guide is a 4-unit line from the target along its
								// predicted path.
								secondLineRenderer.SetPosition(1,targetObject.transform.position + afterHitballdirection.normalized * 4);
								SetArrowColor(targetObject);
							
								mainLineRenderer.enabled = true;
								mainLineRenderer.SetPosition(0,whiteBall.transform.position);
								mainLineRenderer.SetPosition(1,testBall.transform.position);
							}
							else
							{
								secondLineRenderer.enabled = false;
								mainLineRenderer.enabled = false;
							}
						}
						else
						{
							boundryHitflag = true;
							ballHitflag = false;
							ballhitangle = Vector3.Angle(-hit.normal, hiddenPoint.transform.forward);
							// Cushion contact: the ghost ball sits half a unit off the surface,
							// and the outgoing direction is the aim mirrored about the surface
							// normal.
							beforeHitwballpos = hit.point + (0.5f * hit.normal);
							beforeHitwballdistance = Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
							afterHitwballdirection = Vector3.Reflect(hiddenPoint.transform.forward, hit.normal).normalized;
							boundryHitnormal = -hit.normal.normalized;
							testBall.transform.position = beforeHitwballpos;
							line.position = testBall.transform.position;
							line.LookAt(line.position + afterHitwballdirection * 2);
							startPosition = beforeHitwballpos;

							linedirection = afterHitwballdirection;
							
							if(mbShowLines)
							{
								secondLineRenderer.enabled = false;
								mainLineRenderer.enabled = true;
								mainLineRenderer.SetPosition(0,whiteBall.transform.position);
								mainLineRenderer.SetPosition(1,testBall.transform.position);
							}
							else
							{
								secondLineRenderer.enabled = false;
								mainLineRenderer.enabled = false;
							}
						}
					}
				}
				// Returning here means displaySpinflag is only cleared when control is off or
				// neither camera is enabled.
				return;
			}
		displaySpinflag = false;
	}
	
	public virtual void FixedUpdate()
	{
		if (!controlflag)
		{
			Vector3 wballAngular=new Vector3();
			if (boundryHitflag)
			{
				// Signed distance to the predicted contact; it turns negative once the ball has
				// passed that point, seen as an angle over 90° between aim and remaining offset.
				var dist = Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
				var dot = Vector3.Angle(hiddenPoint.transform.forward, beforeHitwballpos - whiteBall.transform.position);
				if (dot > 90)
					dist = -dist;
				// Within 0.05 of the cushion point (or past it), the ball is sent along the
				// reflected direction at its current speed with spin removed.
				if (dist < 0.05f)
				{
					boundryHitflag = false;
					wballVelocity = whiteBall.rigidbody.velocity;
					wballAngular = whiteBall.rigidbody.angularVelocity;
					whiteBall.rigidbody.velocity = wballVelocity.magnitude * afterHitwballdirection;
					whiteBall.rigidbody.angularVelocity = Vector3.zero;
				}
			}
			if (ballHitflag)
			{
				var dist = Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
				var dot = Vector3.Angle(hiddenPoint.transform.forward, beforeHitwballpos - whiteBall.transform.position);
				if (dot > 90)
					dist = -dist;
				// At or past the ghost-ball point, both velocities are replaced using the speed
				// split from targetHitangle.
				if (dist <= 0f)
				{
					ballHitflag = false;
					wballVelocity = whiteBall.rigidbody.velocity;
					wballAngular = whiteBall.rigidbody.angularVelocity;
					targetObject.rigidbody.velocity = wballVelocity.magnitude * Mathf.Sin(targetHitangle) * afterHitballdirection;
					whiteBall.rigidbody.velocity = wballVelocity.magnitude * Mathf.Cos(targetHitangle) * afterHitwballdirection;
                
					string name = null;
					if (network == 0)
					{
						// With 7 points the legal first contact is the 8-ball, otherwise a tagged
						// "ball"; a legal hit sets the offline or network collision flags.
						if (gamecontrol.playerpoints != 7)
							name = "ball";
						else
							name = "8Ball";
                    
						if (targetObject.collider.tag == name)
						{
							gamecontrol.playertrueCollision = true;
							gamecontrol.anyBallTouched = true;
						}
                    
					}
					else
					{
						if (senderreceiver.multiPlayerControl.myScore != 7)
							name = "ball";
						else
							name = "8Ball";
						if (targetObject.collider.tag == name)
						{
							senderreceiver.trueballCollision= true;
							senderreceiver.anyBallCollision = true;
						}
					}
				}
			}
            
		}
	}
	
	public virtual void LateUpdate()
	{
		if (controlflag)
		{
			// hiddenPoint copies the stick's yaw and sits 0.6 units behind the ball; its forward
			// is the shot direction used by the force and the predictions.
			hiddenPoint.transform.eulerAngles = new Vector3(hiddenPoint.transform.eulerAngles.x, stickParent.transform.eulerAngles.y, hiddenPoint.transform.eulerAngles.z);
			hiddenPoint.transform.position = whiteBall.transform.position - (0.6f * hiddenPoint.transform.forward);
			var hit = new RaycastHit();
			if (!stickMoveflag)
			{
				stickParent.transform.position = whiteBall.transform.position - (0.6f * stickParent.transform.forward);
				var angle = 0f;
				if (Physics.Raycast(whiteBall.transform.position, -hiddenPoint.transform.forward, out hit, 25, ignoreLayer.value))
				{
					if (hit.collider.tag == "board"  || hit.collider.tag == "Hole")
						angle = 57.29578f * Mathf.Atan(0.25f / (hit.point - whiteBall.transform.position).magnitude);
					else if (hit.collider.tag == "ball" || hit.collider.tag == "AIBall" || hit.collider.tag == "8Ball")
						angle = 57.29578f * Mathf.Atan(0.6f / (hit.transform.position - whiteBall.transform.position).magnitude);
					stickParent.transform.eulerAngles = new Vector3(Mathf.LerpAngle(stickParent.transform.eulerAngles.x, angle, 2), stickParent.transform.eulerAngles.y, stickParent.transform.eulerAngles.z);
				}
				else
				{
					stickParent.transform.eulerAngles = new Vector3(0, stickParent.transform.eulerAngles.y, stickParent.transform.eulerAngles.z);
				}
			}
           
			// Runs every controlled frame, so the cue hidden at the shot reappears when control
			// returns.
			GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = true;
        
		}
		// Shows the horizontal-drag tutorial once, offline only.
		if (PlayerPrefs.GetInt("HrtuteShow") == 0 && PlayerPrefs.GetInt("Network") == 0)
		{
			PlayerPrefs.SetInt("HrtuteShow",1);
			Instantiate(horizontalHand,Vector3.zero,Quaternion.identity);
			
		}
	}
	
	public virtual void Reorient()
	{
		// Camera orbits at 20 units from the white ball; the stick's own pitch and yaw are zeroed
		// so the parent alone sets the aim.
		rotation = Quaternion.Euler(y, x, 0);
		userCamera.transform.rotation = rotation;
		userCamera.transform.position = rotation * new Vector3(0, 0, -20) + whiteBall.transform.position;
		
		stick.transform.localEulerAngles = new Vector3(0, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
		stick.transform.localEulerAngles = new Vector3(stick.transform.localEulerAngles.x, 0, stick.transform.localEulerAngles.z);

		// The stick parent takes the camera yaw but keeps its pitch from LateUpdate.
		stickParent.transform.rotation = Quaternion.Euler(stickParent.transform.eulerAngles.x, x, 0);
		stickParent.transform.position = whiteBall.transform.position - (0.6f * stickParent.transform.forward);
	}
	
	public  virtual void DestroyTut(string objectName)
	{
		
		// The tutorial flag is set even when no object with that name exists.
		PlayerPrefs.SetString("Tout","Tutorial_Off");
		var myTransform = GameObject.Find(objectName);
		if (myTransform != null)
			Destroy(myTransform);
	}
	
	public Rect stickRegionRect;
	
	public GUIStyle style;
	
	int miSelectedBallIndex;
	
	private Color mcArrowColor;
	
	public virtual void SetArrowColor(GameObject mgTargetObject)
	{
		if (mgTargetObject.tag == "AIBall" || mgTargetObject.tag == "ball" || mgTargetObject.tag == "8Ball")
		{
			// Ball names must be integers, or int.Parse throws FormatException. Name "3" gives
			// colour index 2, and the guide fades to transparent at its far end.
			miSelectedBallIndex = int.Parse(mgTargetObject.name);
			mcArrowColor = _arrowColorManager.GetArrowColorOnBallIndex(miSelectedBallIndex - 1);
			secondLineRenderer.SetColors(mcArrowColor,new Color(mcArrowColor.r,mcArrowColor.g,mcArrowColor.b,0));
		}
	}
}
