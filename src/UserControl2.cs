using UnityEngine;

public class UserControl2 : MonoBehaviour
{
	// Start point of the line.
	
	Transform startPoint;
	
	// End point of the line.
	
	Transform endPoint;
	
	public Vector3[] cameraTargetpos = new Vector3[4];
	public Vector3[] cameraTargetangle = new Vector3[4];
	private GameObject stickParent;								
	private GameObject stick;									
	private GameObject whiteBall;				
	private GameObject userCamera;								
	private GameObject topCamera;
	public Quaternion currentRotation=Quaternion.identity;
	private GameObject hiddenPoint;
	public GameObject targetObject;
	public GameObject testBall;									
	public GamePlayArcade control;								
	public bool activateTopCamera;								
	private float xSpeed=200.0f;								
	private float ySpeed=200.0f;								
	private Ray ray;											
	private Vector3 storedhitPosition;							
	public LayerMask ignoreLayer;								
	public Collider boundryCollider;							
	public Texture whiteTexture;								
	public Texture redTexture;							
	private float whiteTxpos=20.0f;							
	private float whiteTypos=650.0f;						
	private float whiteTwidth=100.0f;						
	private float redTwidth=30.0f;							
	private Vector2 centerPoint;							
	private Vector2 redPoint;								
	public Texture2D whiteArrow;							
	public Texture2D greenArrow;							
	public bool controlflag;							
	private bool displaySpinflag=false;						
	private bool stickMoveflag=false;						
	private bool stickSpinflag=false;						
	public bool ballHitflag=false;							
	private bool boundryHitflag=false;						
	private Vector3 beforeHitwballpos;						
	private Vector3 beforeHitballpos;						
	private Vector3 afterHitwballdirection;					
	private Vector3 afterHitballdirection;					
	private Vector3 boundryHitnormal;						
	private Vector3 wballVelocity;							
	private float beforeHitwballdistance;					
	private float powerFactor;								
	private float targetHitangle;							
	public float stickShiftdistance=0.0f;					
	private float hitPower;									
	public int cameraposnumber=0;							
	public AudioClip stickHit;								
	private Matrix4x4 matrixBackup;							
	private float startX;									
	private float startY;									
	private float x;										
	private float y;										
	private Quaternion rotation;							
	private float width;									
	private float height;								
	public bool playerFirstShot=false;
	private float resetTime = 1.0f;


		//For Tutorial
	public Transform leftArrow;
	public Transform ArrowRight;
	public Transform ArrowLeft;
	
	private float length;
	
	int network;
	private Vector3 startPosition;
	Vector3 linedirection;
	Vector3 afterhitPosition;
	public Transform line;
	public Transform line2;
	public Transform mainLine;
	public GameObject horizontalHand;
	public GameObject TopToDownAn;
	
	public bool horizontalTute=false;
	float widthFactor;
	float heightFactor;
	public Transform mainStickParent;
	public Transform midPlane;
	public Transform leftPlane;
	public Transform rightPlane;
	
	public ArcadeGameHandler _arcadeHandler;
	public CueBallManager _cueBallManager;
	public Transform aiStick;
	public LineRenderer mainLineRenderer;
	public LineRenderer secondLineRenderer;
	public ArrowColorManagerCS _arrowColorManager;
	
	private Rect stickRegionRect;
	public GUIStyle style;
	private int miSelectedBallIndex = 0;
	private Color mcArrowColor;
	private bool mbShowLines = true;
	
	/*
	 * Awake is called when the script instance is being loaded.
	*/
	
	void Awake()
	{
		startPoint=this.gameObject.transform.FindChild("StartPoint");
		
		endPoint=this.gameObject.transform.FindChild("EndPoint");

		network=PlayerPrefs.GetInt("Network");
		// Guide lines stay hidden when the setting is 0 or 1; networked games always show them.
		if(PlayerPrefs.GetInt("GuideLines") == 1 || PlayerPrefs.GetInt("GuideLines") == 0)
		{
			line.renderer.enabled=false;
			line2.renderer.enabled=false;
			mainLine.renderer.enabled=false;
			
			testBall.renderer.enabled=false;
			
			mainLineRenderer.enabled = false;
			secondLineRenderer.enabled = false;

			mbShowLines = false;
		}
		
		if(network != 0)
		{
			line.renderer.enabled=true;
			line2.renderer.enabled=true;
			mainLine.renderer.enabled=true;
			testBall.renderer.enabled=true;
			mainLineRenderer.enabled = true;
			secondLineRenderer.enabled = true;
			mbShowLines = true;
		}
		
		
		width=Screen.width;
		height=Screen.height;
		
		// Scale factors from a 768 by 576 layout, used for the corner camera button.
		widthFactor = Screen.width/768.0f;
		heightFactor = Screen.height/576.0f;
		
		//Find The Necessary Gameobject will interact over time
		
		stickParent=GameObject.Find("Stick_pivotcenter");
		stick=GameObject.Find("User_stick");
		whiteBall=GameObject.Find("whiteball");
		userCamera=GameObject.Find("userCamera");
		topCamera=GameObject.Find("topCamera");
		hiddenPoint=GameObject.Find("hiddenpoint");
		
		// Make contorlflag true means the control is on and user can control the game.
		
		controlflag=true;

		// These later lines overwrite this value, so the spin widget sits in the bottom-right
		// corner and is sized on a 754-pixel reference width.
		whiteTypos = (445*height)/566.0f;
		whiteTxpos = ((754 - whiteTwidth)*(width/754.0f));
		whiteTwidth = (100*width)/754.0f;
		whiteTypos = Screen.height - whiteTwidth;
		
		//Calculate red point and white point according the white ball wide 100. Here 100 is the 100x100 size of the ball.
		
		redTwidth = (20*width)/754.0f;
		
		centerPoint=new Vector2(whiteTxpos+whiteTwidth/2,whiteTypos+whiteTwidth/2);
		
		redPoint=new Vector2(centerPoint.x-redTwidth/2,centerPoint.y-redTwidth/2);
		
		cameraTargetpos[0]=new Vector3(-3,27,-35);                          // Bottom of table camera postion.
		cameraTargetpos[1]=new Vector3(25,27,0);                            // Left of table camera Pos.
		cameraTargetpos[2]=new Vector3(-3,27,30);                           // Top of table camera Pos.
		cameraTargetpos[3]=new Vector3(-30,27,-3);                          //Right side camera Ori.
		
		
		cameraTargetangle[0]=new Vector3(45,0,0);
		cameraTargetangle[1]=new Vector3(25,27,0);
		cameraTargetangle[2]=new Vector3(45,180,0);
		cameraTargetangle[3]=new Vector3(45,90,0);
		
		matrixBackup=GUI.matrix;
		
		// Initially Line must be disable means, the direction line is not visible.
		
		line.renderer.enabled=false;
	}
	
	/*
	 * OnGUI is called for rendering and handling GUI events.
	*/
	
	private bool firstTime = true;
	
	void OnGUI()
	{
		height = Screen.height;
		width = Screen.width;

		
		// Displayflag is used to enable and disable Spin Control.
		
		if(displaySpinflag==true)
		{
			// If control is on and user's camera is enabled and topCamera is not activate then display butten.
			
			if(controlflag==true&&activateTopCamera==false)
			{
				GUI.Button(new Rect(0,Screen.height-(50*heightFactor),50*widthFactor,50*heightFactor), string.Empty, style); 

			}
			else
			{
				GUI.Button(new Rect(0,Screen.height-(50*heightFactor),50*widthFactor,50*heightFactor), string.Empty, style); 
			}
		}
		
		centerPoint=new Vector2(whiteTxpos+whiteTwidth/2,whiteTypos+whiteTwidth/2);
		
		
		if(displaySpinflag==true)
		{
			//Draw White Point according to white wide.
			
			GUI.DrawTexture(new Rect(whiteTxpos ,whiteTypos,whiteTwidth,whiteTwidth),whiteTexture);
			
			//Here Stick Spin flag is false means, red point are not hit with user input.
			
			if(stickSpinflag==false)
			{
				//Draw the red point. Point's position and size is store in the redPoint.x, redPoint.y and redTwidth.
				
				GUI.DrawTexture(new Rect(redPoint.x,redPoint.y,redTwidth,redTwidth),redTexture);
			}
			else   // if true.
			{
				//Calculate magnitude of the hit point distance from center.
				
				if((centerPoint-new Vector2(Input.mousePosition.x,height-Input.mousePosition.y)).magnitude<(whiteTwidth/2-redTwidth/2)&&Input.GetMouseButton(0))
				{
					// Make direction vector from center of the white circle to mouse positon.
					
					Vector2 latestDirection=new Vector2(Input.mousePosition.x-centerPoint.x,height-Input.mousePosition.y-centerPoint.y);
					
					//Now Find out the angle between latestDirecton and vector pointing right.
					
					float rotAngle=Vector2.Angle(latestDirection,Vector2.right);
					
					//Use cross product to determine weather to rotation is clockwise or anti clock wise.
					
					if(Vector3.Cross(new Vector3(latestDirection.x,latestDirection.y,0),Vector3.right).z<0)
					{
						rotAngle=-rotAngle;
					}
					
					// Now if stickParent's tilt is less than 25 degrees, i.e the stick is almost horizontal,
					// then apply the rotation direction according to rotation angle i.e. stick up down and sidewise.
					
					if(stickParent.transform.eulerAngles.x < 25)
					{
						redPoint=new Vector2(Input.mousePosition.x-redTwidth/2 ,height-Input.mousePosition.y-redTwidth/2);
						
						stick.transform.localPosition=new Vector3(Mathf.Cos(Mathf.Deg2Rad*rotAngle),Mathf.Sin(Mathf.Deg2Rad*rotAngle),0).normalized*(latestDirection.magnitude/15000);
					}
					//else is stick is almost verticle then allow to rotate up and down instead of sidewise.s
					else
					{
						// With a steep stick only points above the circle's centre are accepted,
						// so spin can only be set on the upper half.
						if(height-Input.mousePosition.y<centerPoint.y - redTwidth/2)
						{
							redPoint=new Vector2(Input.mousePosition.x-redTwidth/2 ,height-Input.mousePosition.y-redTwidth/2);
							stick.transform.localPosition=new Vector3(Mathf.Cos(Mathf.Deg2Rad*rotAngle),Mathf.Sin(Mathf.Deg2Rad*rotAngle),0).normalized*(latestDirection.magnitude/15000);
						}
					}
				}
				
				//To prevent the stick to cross the white ball when user applies the spin, first record the stick's position in to the Vector r3.
				
				//Ray is cast from position r3 in the direction of the stick's end and if it hit white ball then,
				
				RaycastHit hit;
				Vector3 r3 = stick.transform.position;
				// A ray along the stick's back, 18 long, finds the cue ball when spin pushes the
				// stick into it; the stick and camera then tilt up by 3 degrees a second.
				if (Physics.Raycast (r3, -stick.transform.forward, out hit, 18, ignoreLayer))
				{
					

		
					//At this point the stick come closed to the white ball thus we need to the adjust camerea and stick angle to elevate accordingly to display the proper animation
		
					if(stick.transform.localEulerAngles.x < 10)
					{
						stick.transform.RotateAround(stick.transform.position,stick.transform.right,3.0f * Time.deltaTime);			//When stick spin up & down adjust the stick angle as well.
					}
					if(userCamera.transform.eulerAngles.x - stick.transform.eulerAngles.x < 10)
					{
						float camX = userCamera.transform.eulerAngles.x;
						camX += 3.0f * Time.deltaTime;
						userCamera.transform.eulerAngles = new Vector3(camX,userCamera.transform.eulerAngles.y,userCamera.transform.eulerAngles.z);

					}
					userCamera.transform.position = Quaternion.Euler(userCamera.transform.eulerAngles.x,userCamera.transform.eulerAngles.y,0)*new Vector3(0, 0, -20) + whiteBall.transform.position;		// adjust the camera position as well.
					
				}
				
				//If stick doesn't hit any obstacle, we need to make stick angle parallel to the base point i.e. stick spinny up/down pivot angle (since the stick "angle" is lerp every frame) adjust straight.
				if(!Physics.Raycast(r3, -stickParent.transform.forward, out hit, 18, ignoreLayer))
				{
					stick.transform.localEulerAngles = new Vector3(0, stick.transform.localEulerAngles.y, stick.transform.localEulerAngles.z);
				}
				
				// Draw the red point
				GUI.DrawTexture(new Rect(redPoint.x,redPoint.y,redTwidth,redTwidth),redTexture);
			}
		}
		else
		{
			//Reset Matrix.
			GUI.matrix=matrixBackup;
			
			//Place the red point in the centeral point position.
			
			redPoint = new Vector2(centerPoint.x-redTwidth/2,centerPoint.y-redTwidth/2);
			
			//Palce the stick in the board.
			
			stick.transform.localPosition = Vector3.zero;
	
		}
	
	}
	
	/*
	 * Update is called once per frame.
	*/

	void Update()
	{
		RaycastHit hit;
		
		// If control falg is true and displayflag is true than user Can handle it.
		
		
		if(controlflag == true && displaySpinflag == true)
		{
			boundryCollider.isTrigger = false;
			
			// Rect form position(0,0) to position(50,50) size 50.
	
			Rect rect = new Rect(0,0,50*widthFactor,50*heightFactor);
			
			//Change Camera view to top view and vice-versa on butten clik.
			
			if(activateTopCamera == false)
			{
				// The corner rect is in screen coordinates with y from the bottom, matching
				// Input.mousePosition; returning stops the same release from also counting as a
				// shot.
				if((Input.GetMouseButtonUp(0) == true) && rect.Contains(Input.mousePosition) == true)		// If Mouse Hit Here
				{
					activateTopCamera = true;
					userCamera.camera.enabled = false;														// TurnOff userCamera Here.
					topCamera.camera.enabled = true;														// Turn on topCamera Here.
					midPlane.transform.localScale = new Vector3(0.007f,midPlane.transform.localScale.y,midPlane.transform.localScale.z);
					leftPlane.transform.localScale = new Vector3(0.010f,leftPlane.transform.localScale.y,leftPlane.transform.localScale.z);
					rightPlane.transform.localScale = new Vector3(0.010f,rightPlane.transform.localScale.y,rightPlane.transform.localScale.z);
					_arcadeHandler.SetTopCamera();
					return;
				}
			}
			else
			{
				if((Input.GetMouseButtonUp(0) == true) && rect.Contains(Input.mousePosition) == true)		// If Mouse Hit Here
				{
					activateTopCamera = false;
					userCamera.camera.enabled = true;														// Turn on userCamera Here.
					topCamera.camera.enabled = false;														// TurnOff topCamera Here.
					midPlane.transform.localScale = new Vector3(0.002f,midPlane.transform.localScale.y,midPlane.transform.localScale.z);
					leftPlane.transform.localScale = new Vector3(0.014f,leftPlane.transform.localScale.y,leftPlane.transform.localScale.z);
					rightPlane.transform.localScale = new Vector3(0.014f,rightPlane.transform.localScale.y,rightPlane.transform.localScale.z);
					_arcadeHandler.SetUserCamera();
					return;
				}
			}
		}
		
		// If control flag is true then do the following code, 
		
		if(controlflag==true)
		{
			// If either Camera is on then,
			
			if(userCamera.camera.enabled == true || topCamera.camera.enabled == true)
			{
				if(activateTopCamera == false)
				{
					ray=userCamera.camera.ScreenPointToRay(Input.mousePosition);
				}
				else
				{
					ray=topCamera.camera.ScreenPointToRay(Input.mousePosition);
				}
				// StickMoveflag is used to tilt, lefting and moving forward and backward.
				// SpinFlag is used to control applicaton of spin on the board with user control.
				// displayflag is used to enable and disanble spain control.
				
				displaySpinflag=true;
				// On iPhone a press counts only with a single touch, so pinches do not start an
				// aim.
				if(Input.GetMouseButtonDown(0) && (Application.platform == RuntimePlatform.IPhonePlayer ? Input.touchCount == 1 : true))
				{
					// Layer 11 is the drag surface; pressing there begins pulling the stick, while
					// a press inside the spin circle starts spin instead.
					if(Physics.Raycast(ray,out hit,Mathf.Infinity,ignoreLayer)&&hit.collider.gameObject.layer==11&&hit.collider.tag!="SidePlane")
					{
						stickMoveflag=true;
						storedhitPosition=hit.point;
						if(PlayerPrefs.GetInt("TopToDownAn") == 0)
						{
							if(PlayerPrefs.GetInt("Network") == 0)
							{
								DestroyTut("RightToLeftHand(Clone)");
								Instantiate(TopToDownAn,Vector3.zero,Quaternion.identity);
								PlayerPrefs.SetInt("TopToDownAn",1);
							}
						}
					}
					else if(Vector2.Distance(new Vector2(Input.mousePosition.x,height-Input.mousePosition.y),centerPoint)<whiteTwidth/2)
					{
						stickSpinflag=true;
					}
					else
					{
						stickMoveflag=false;
						stickSpinflag=false;
						redPoint=new Vector2(centerPoint.x-redTwidth/2,centerPoint.y-redTwidth/2);
						stick.transform.localPosition=Vector3.zero;
					}
				}
				else
				{
					Rect r1 = new Rect(0,0,50*widthFactor,50*heightFactor);
					if(r1.Contains(Input.mousePosition) == false && Input.GetMouseButton(0))
					{
						
						float mouseY = 0;
						// Wider screens halve the mouse axes so the drag speed feels about the
						// same.
						if(Screen.width <= 1024)
							mouseY = Input.GetAxis("Mouse Y");
						else
							mouseY = Input.GetAxis("Mouse Y") / 2;
						
						float mouseX = 0;
						if(Screen.width <= 1024)
							mouseX = Input.GetAxis("Mouse X");
						else
							mouseX = Input.GetAxis("Mouse X") / 2;

						if(Application.platform != RuntimePlatform.IPhonePlayer ? true : Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
						{
							if(stickMoveflag==true)
							{
								if(Physics.Raycast(ray,out hit,Mathf.Infinity,ignoreLayer))
								{}
							
								//If length of stick needs to be shorter
								if(!activateTopCamera)
								{
									if(mouseY < 0f)
									{
										// Pulling back adds power slowly (0.01 per unit) while
										// pushing forward takes it off five times faster; both are
										// held between 0 and 0.15.
										stickShiftdistance+=Mathf.Abs(0.01f * Input.GetAxis("Mouse Y"));
										stickShiftdistance=Mathf.Clamp(stickShiftdistance,0.0f,(0.15f));
										stick.transform.localPosition=new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
										hitPower= stickShiftdistance;
									}
									else if(mouseY > 0)
									{
										stickShiftdistance-=0.05f*Input.GetAxis("Mouse Y");
										stickShiftdistance=Mathf.Clamp(stickShiftdistance,0.0f,0.15f);
										stick.transform.localPosition=new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
									}
									else if(mouseY ==0)
									{
										
										// Holding still lets stored power decay, but never below
										// the current pull-back distance.
										hitPower -= 0.01f*Time.deltaTime;
										hitPower=Mathf.Clamp(hitPower,stickShiftdistance,0.15f);
									}
								}
								else
								{
									if(hit.collider == null || hit.collider.tag != "SidePlane")
									{
										Vector3 pos = -(hit.point - storedhitPosition);
										float dist = pos.magnitude;
										// On the top view, dragging within 60 degrees of the
										// stick's forward sets the pull by drag length; beyond 120
										// the negative value is clamped to zero.
										if(Vector3.Angle(pos,stick.transform.forward) < 60)
										{
											stickShiftdistance=(0.03f * (dist));
											stickShiftdistance=Mathf.Clamp(stickShiftdistance,0.0f,(0.15f));
											stick.transform.localPosition=new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
											hitPower= stickShiftdistance;
										}
										else if(Vector3.Angle(pos,stick.transform.forward) > 120)
										{
											stickShiftdistance=-(0.03f * (dist));
											stickShiftdistance=Mathf.Clamp(stickShiftdistance,0.0f,(0.15f));
											stick.transform.localPosition=new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
											hitPower= stickShiftdistance;
										}
									}
									else
									{
										stickMoveflag=false;
										stick.transform.localEulerAngles=new Vector3(0,stick.transform.localEulerAngles.y,stick.transform.localEulerAngles.z);
										stick.transform.localPosition=new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,0);
										stickShiftdistance=0;
										hitPower=0;
									}
								}												
							}
							else if(stickSpinflag==false)
							{
								// Calculate euler angles for mouse up down left and right.
								
								Vector3 angle=userCamera.transform.eulerAngles;
								x=angle.y;
								y=angle.x;
								// Stick SO that we can use configure mouse X and mouse Y
								
								if(!activateTopCamera)
								{
									x+=mouseX*xSpeed*0.02f;
									// For right and left
									
									y=Mathf.Clamp(y-mouseY*ySpeed*0.02f,0,85);
									//  Keep mouse roation upward angle 85 degree just to prevent camera line to pass the table and wall.
									if(y < stickParent.transform.eulerAngles.x + 5)
										y = stickParent.transform.eulerAngles.x + 5;
									
								}
								else
								{
									Vector3 screenPointPos = topCamera.camera.WorldToScreenPoint(hiddenPoint.transform.position);
									Vector3 dir = Input.mousePosition - screenPointPos;
									// Drags within 30 pixels of the aim marker on the top view are
									// ignored, as the direction there is too unstable.
									if(dir.magnitude > 30)
									{
										if(dir.y > 0)
										{
											// Vector2.Angle has no sign, so the vertical half of
											// the drag picks 180 minus or 180 plus to cover the
											// whole turn.
											x = 180 - Vector2.Angle(new Vector2(dir.x, dir.y), Vector2.right);
										}
										else
										{
											x = 180 + Vector2.Angle(new Vector2(dir.x, dir.y), Vector2.right);
										}
									}
								}
								Reorient();
							}
						}
					}
				}
				
				// If mouse button is released while the stick is being moved
				
				if(Input.GetMouseButtonUp(0)&&stickMoveflag==true)
				{
					
					 //If Raycast hit del to the white ball.
					
					if(stick.transform.localPosition.z!=0)
					{
						// A pull under 0.01 is treated as no shot: the stick resets and nothing is
						// fired.
						if(stick.transform.localPosition.z >= -0.01f)
						{
							stick.transform.localEulerAngles=new Vector3(0,stick.transform.localEulerAngles.y,stick.transform.localEulerAngles.z);
							stick.transform.localPosition=new Vector3(0,stick.transform.localPosition.y,stick.transform.localPosition.z);
							stickShiftdistance=0;
							hitPower=0;
							
							return;
						}
						// The boundary collider becomes a trigger during the shot, so the ball's
						// path is left to the predicted cushion redirect in FixedUpdate.
						boundryCollider.isTrigger=true;
						controlflag=false;
						
						//Determine Camera Direction
						
						Vector3 cameraDirection=userCamera.transform.forward;
						cameraDirection.y=0;
						
						float angle=Vector3.Angle(cameraDirection,Vector3.forward);
						
						if(Vector3.Cross(Vector3.forward,cameraDirection).y <0)
						{
							angle=-angle;
						}
						
						// Camera yaw is bucketed into four 90-degree sectors matching the
						// cameraTargetpos entries.
						if(angle>-45&&angle<=45)
						{
							cameraposnumber=0;
						}
						else if(angle > -135&&angle<=-45)
						{
							cameraposnumber=1;
						}
						else if(angle<-135 || angle >= 135)
						{
							cameraposnumber=2;
						}
						else if(angle>45&&angle<=135)
						{
							cameraposnumber=3;
						}
						
						//Keep record of the camra rotation to enable user to hit while waiting.
						
						currentRotation.eulerAngles=userCamera.transform.eulerAngles;
						whiteBall.rigidbody.useGravity=true;
						whiteBall.rigidbody.isKinematic = false;
						
						
						// Release with no stored power still fires with a minimum of 0.05.
						if(hitPower <= 0)
							hitPower = 0.05f;
						
						DestroyTut("TopToDown(Clone)");
						DestroyTut("DragStickMessage(Clone)");
						DestroyTut("ReleaseFinger(Clone)");
                        
                        float fPower;
						// Close to a cushion (under 1 unit) the force uses a 600 multiplier
						// instead of 1500, so short banks are not overdriven.
						if(beforeHitwballdistance < 1 && boundryHitflag == true) 
						{
							float allowencePower;
							if(network == 0)
							{
								allowencePower = 10;
							}
							else
							{
								allowencePower = 6;
							}
							whiteBall.rigidbody.AddForce(allowencePower*hitPower * PlayerPrefs.GetFloat("StickPower") * 600 * hiddenPoint.transform.forward);
							
							displaySpinflag = false;
							_arcadeHandler.OnBallHit();
							
							// The stick is moved far off the table so it cannot touch the moving
							// balls.
							mainStickParent.position = new Vector3(-100,-100,-100);
							fPower = allowencePower*hitPower * 600;
							control.enabled = false;
							AudioSource.PlayClipAtPoint(stickHit,userCamera.transform.position,PlayerPrefs.GetFloat("gameSound"));
						}
						else
						{
							float allowencePower;
							if(network == 0)
							{
								allowencePower = 7;
							}
							else
							{
								allowencePower = 6;
							}
							
							whiteBall.rigidbody.AddForce(allowencePower*hitPower * PlayerPrefs.GetFloat("StickPower") * 1500 * hiddenPoint.transform.forward);
							
							displaySpinflag = false;
							_arcadeHandler.OnBallHit();
							
							mainStickParent.position = new Vector3(-100,-100,-100);
							fPower = allowencePower*hitPower * 1500;
							control.enabled = false;
							AudioSource.PlayClipAtPoint(stickHit,userCamera.transform.position,PlayerPrefs.GetFloat("gameSound"));
						}
						
						// Move the ball, lines and prepare for control.
						
						testBall.transform.position=new Vector3(100,100,100);
						line.position=new Vector3(100,100,100); 
						line2.position=new Vector3(100,100,100);
						mainLine.position = new Vector3(100,100,100);
						mainLine.localScale = new Vector3(mainLine.localScale.x,mainLine.localScale.y,1);
						mainLine.eulerAngles = new Vector3(0,0,0);
						
						mainLineRenderer.enabled = false;
						secondLineRenderer.enabled = false;
						
						Physics.Raycast(stick.transform.position,stick.transform.forward,out hit,Mathf.Infinity);
						Vector3 pos = hit.point - whiteBall.transform.position;
						// Spin is the cross of the offset from ball centre to the stick's contact
						// point with the stick's forward, scaled by 100; hitting dead centre gives
						// no spin.
						Vector3 force = Vector3.Cross(pos,100 * (stick.transform.TransformDirection(Vector3.forward)));
						
						whiteBall.rigidbody.angularVelocity = force;
						
						// Packs direction, spin and force so the shot can be replayed as seven
						// floats.
						float [] params1 = new float[7];
						params1[0] = hiddenPoint.transform.forward.x;
						params1[1] = hiddenPoint.transform.forward.y;
						params1[2] = hiddenPoint.transform.forward.z;
						params1[3] = force.x;
						params1[4] = force.y;
						params1[5] = force.z;
						params1[6] = fPower;
						
						GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = false;
						
						control.ballhitflag = true;
						
						stickSpinflag=false;
						stickMoveflag=false;
						
						if(!playerFirstShot)
							playerFirstShot = true;		//For Highlight on power indicator
					}
				}
				
				//BallHit Prediction form line position with the help of Shperecasting of the ball for proper tracking
				if(controlflag == true)
				{
					// When the aim ray hits the table board, the cue ball's distance to that
					// surface is checked; at 0.7 or less every guide is hidden and the frame ends
					// early.
					if(Physics.Raycast(whiteBall.transform.position,hiddenPoint.transform.forward,out hit,Mathf.Infinity,ignoreLayer)&&hit.collider.tag=="board")
					{
						if(Physics.Raycast(whiteBall.transform.position,-hit.normal,out hit,Mathf.Infinity,ignoreLayer))
						{
							if(hit.distance <= 0.7f)
							{
								line2.position=new Vector3(100,100,100);
								line.position=new Vector3(100,100,100);
								mainLine.position = new Vector3(100,100,100);
								testBall.transform.position=whiteBall.transform.position;
								mainLineRenderer.enabled = false;
								secondLineRenderer.enabled = false;
								return;
							}
						}
					}
					
                    RaycastHit ballHit;
					// Radius 0.498 sits just under half a unit so the cast sweeps the ball's full
					// width and finds what its edge will touch first.
					if(Physics.SphereCast(whiteBall.transform.position,0.498f,hiddenPoint.transform.forward,out ballHit,Mathf.Infinity,ignoreLayer))
					{
						targetObject=ballHit.collider.gameObject;
						float hitangle;
						
						//if colliding object is ball then calculate ball to ball directionand angle
						
						if(ballHit.collider.tag=="ball" || ballHit.collider.tag=="AIBall" || ballHit.collider.tag=="8Ball")
						{
							ballHitflag=true;
							boundryHitflag=false;
							Vector3 use_vector1,use_vector2;
							use_vector2=hiddenPoint.transform.forward;
							use_vector1=ballHit.transform.position-whiteBall.transform.position;
							hitangle=Mathf.Deg2Rad*Vector3.Angle(use_vector1,use_vector2);
							
							// Contact point for two balls of unit diameter: along the aim line the
							// cue ball stops at d·cosθ − sqrt(1 − (d·sinθ)²), where d is the
							// centre distance. Example: d = 3, θ = 0 gives 3 − 1 = 2 units of
							// travel before touching.
							beforeHitwballpos=whiteBall.transform.position+(use_vector1.magnitude*Mathf.Cos(hitangle)-Mathf.Sqrt(1-use_vector1.magnitude*Mathf.Sin(hitangle)*use_vector1.magnitude*Mathf.Sin(hitangle)))*hiddenPoint.transform.forward;
							
							//only to display the alternative line (second ball direction) hiy use only
							
							afterHitballdirection=(ballHit.transform.position-beforeHitwballpos).normalized;
							// Cue ball leaves perpendicular to the line of centres (cross with
							// up); the sign is chosen below so it points forward of the shot
							// rather than back.
							afterHitwballdirection=Vector3.Cross(ballHit.transform.position-beforeHitwballpos,Vector3.up);
							// This angle only picks the sign of the perpendicular; it is
							// recomputed after the sign is fixed.
							targetHitangle=Vector3.Angle(hiddenPoint.transform.forward,afterHitwballdirection);
							
							//depends on which the hit point on the ball
							
							if(targetHitangle<90)
							{
								afterHitwballdirection=Vector3.Cross(ballHit.transform.position-beforeHitwballpos,Vector3.up);
							}
							else if(targetHitangle>90)
							{
								afterHitwballdirection=-Vector3.Cross(ballHit.transform.position-beforeHitwballpos,Vector3.up);
							}
							else
							{
								afterHitwballdirection=-hiddenPoint.transform.forward;
								
							}
							targetHitangle=Vector3.Angle(hiddenPoint.transform.forward,afterHitwballdirection);
							// Stored in radians because FixedUpdate feeds it to Mathf.Sin and
							// Mathf.Cos to split the cue ball's speed between the two balls.
							targetHitangle=Mathf.Deg2Rad*targetHitangle;
							testBall.transform.position=beforeHitwballpos;
							
							startPosition = beforeHitwballpos;
							linedirection = afterHitwballdirection;
						
							line.position = testBall.transform.position;
							line.LookAt(line.position+afterHitwballdirection*2);
							
                            
							//If main line renderer is active then display other line and first ball direction also
							
							if(mbShowLines)
							{
								secondLineRenderer.enabled = true;
								secondLineRenderer.SetPosition(0,targetObject.transform.position);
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
						
						
						// If hited object wall
						
						else
						{
							boundryHitflag=true;
							ballHitflag=false;
							hitangle=Vector3.Angle(-ballHit.normal,hiddenPoint.transform.forward);
							// Ball centre stops half a unit off the cushion surface, matching the
							// 0.498 sphere-cast radius.
							beforeHitwballpos=ballHit.point+0.5f*ballHit.normal;
							beforeHitwballdistance=Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
							afterHitwballdirection=Vector3.Reflect(hiddenPoint.transform.forward,ballHit.normal).normalized;
							boundryHitnormal=(-ballHit.normal).normalized;
							
							testBall.transform.position=beforeHitwballpos;
							
							line.position=testBall.transform.position;
							line.LookAt(line.position+afterHitwballdirection*2);
							
							startPosition = beforeHitwballpos;
							linedirection = afterHitwballdirection;
							
							if(mbShowLines)
							{
								secondLineRenderer.enabled=false;
								mainLineRenderer.enabled=true;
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
			}
			else
			{
				displaySpinflag=false;
			}
		}
		else // if control flag is false then set displayspin flag to false.
		{
			displaySpinflag=false;
		}
	}
	
	/*
	 * FixedUpdate() is called every fixneFrame.
	*/
	
	void FixedUpdate()
	{
		// If controlflas==false means ball has been hit thus move ball accordingly and closed the ball	in boundry so..
		
		if(controlflag == false)
		{
			Vector3 axisVelocity;
			float directionChecker;
			if(boundryHitflag==true)
			{
				directionChecker=Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
				
				// Distance is made negative once the predicted point lies behind the ball relative
				// to the aim, so overshooting in one physics step still triggers the bounce.
				if(Vector3.Angle(hiddenPoint.transform.forward, beforeHitwballpos - whiteBall.transform.position) > 90)
				{
					directionChecker = -directionChecker;
				}
				
				// For a cushion the redirect fires within 0.05 units of the predicted point, not
				// only after crossing it, and keeps the speed magnitude while clearing spin.
				if(directionChecker<0.05)
				{
					boundryHitflag=false;
					wballVelocity=whiteBall.rigidbody.velocity;
					axisVelocity=whiteBall.rigidbody.angularVelocity;
					whiteBall.rigidbody.velocity=wballVelocity.magnitude*afterHitwballdirection;
					whiteBall.rigidbody.angularVelocity=Vector3.zero;
				}
			}
			
			
			// If ball hit occurs, then give velocity component according to hit.
			
			if(ballHitflag==true)
			{
				directionChecker = Vector3.Distance(whiteBall.transform.position, beforeHitwballpos);
				
				if(Vector3.Angle(hiddenPoint.transform.forward, beforeHitwballpos - whiteBall.transform.position) > 90)
				{
					directionChecker = -directionChecker;
				}
				
				// Passing or reaching the predicted contact point (signed distance ≤ 0) applies
				// the split once; clearing ballHitflag keeps it from repeating on later steps.
				if(directionChecker<=0)
				{
					ballHitflag=false;
					wballVelocity=whiteBall.rigidbody.velocity;
					axisVelocity=whiteBall.rigidbody.angularVelocity;
					// Target ball gets speed·sin(angle) along the line of centres and the cue ball
					// below gets speed·cos(angle) on its perpendicular. Example: speed 10 at 30
					// degrees gives 5 to the target and about 8.66 to the cue ball.
					targetObject.rigidbody.velocity=(wballVelocity.magnitude*Mathf.Sin(targetHitangle)*afterHitballdirection);
					
					if(targetObject.tag=="ball")
					{
						_cueBallManager.m_collsionCount++;
					}
					if(targetObject.tag == "AIBall")
					{
						_arcadeHandler.OnGameOver();
					}
					
					whiteBall.rigidbody.velocity=wballVelocity.magnitude*Mathf.Cos(targetHitangle)*afterHitwballdirection;
				}
			}
		}
	}
	
	void LateUpdate()
	{
		if(controlflag == true) {
			hiddenPoint.transform.eulerAngles=new Vector3(hiddenPoint.transform.eulerAngles.x,stickParent.transform.eulerAngles.y,hiddenPoint.transform.eulerAngles.z);
			// The aim marker stays 0.6 behind the cue ball, so its forward vector is the shot
			// direction used by the force, the prediction and the camera choice.
			hiddenPoint.transform.position=whiteBall.transform.position-0.6f * hiddenPoint.transform.forward;
			
			if(!stickMoveflag)
			{

				stickParent.transform.position=whiteBall.transform.position-0.6f*stickParent.transform.forward;
				RaycastHit hit;
				float rotAngle = 0;
				if(Physics.Raycast(whiteBall.transform.position,-hiddenPoint.transform.forward,out hit,25,ignoreLayer))
				{
					if(hit.collider.tag=="board" || hit.collider.tag == "Hole")
					{
						// 57.29578 converts radians to degrees. The stick tilts up enough to clear
						// an obstacle behind the ball: 0.25 of height for the board or a pocket,
						// 0.6 for a ball whose centre is nearer than the hit point.
						rotAngle=57.29578f*Mathf.Atan(0.25f/(hit.point - whiteBall.transform.position).magnitude);
					}
					else if(hit.collider.tag=="ball" || hit.collider.tag=="AIBall" || hit.collider.tag=="8Ball")
					{
						rotAngle=57.29578f*Mathf.Atan(0.6f/(hit.transform.position - whiteBall.transform.position).magnitude);
					}
					
					// Keep the stick in line in the white ball face.
					
					float rotateX = Mathf.LerpAngle(stickParent.transform.eulerAngles.x,rotAngle,2);
					stickParent.transform.eulerAngles=new Vector3(rotateX,stickParent.transform.eulerAngles.y,stickParent.transform.eulerAngles.z);
				}
				else
				{
					stickParent.transform.eulerAngles=new Vector3(0,stickParent.transform.eulerAngles.y,stickParent.transform.eulerAngles.z);
				}
			}
			GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = true;
		}
		
		if(PlayerPrefs.GetInt("HrtuteShow") == 0 && PlayerPrefs.GetInt("Network") == 0)
		{
			PlayerPrefs.SetInt("HrtuteShow",1);
			Instantiate(horizontalHand,Vector3.zero,Quaternion.identity);
		}
	}
	
	/* Reorient() camera and stick around the white ball */

	void Reorient()
	{
		rotation=Quaternion.Euler(y,x,0);
		userCamera.transform.rotation=rotation;
		userCamera.transform.position=rotation*new Vector3(0,0,-20)+whiteBall.transform.position;
		stick.transform.localEulerAngles=new Vector3(0,0,stick.transform.localEulerAngles.z);
		// Only yaw comes from the drag; the parent's pitch is kept because LateUpdate sets it to
		// clear obstacles.
		stickParent.transform.rotation=Quaternion.Euler(stickParent.transform.eulerAngles.x,x,0);
		// Re-placed after rotating, because the offset behind the ball depends on the new forward
		// vector.
		stickParent.transform.position=whiteBall.transform.position-0.6f*stickParent.transform.forward;
	}
	
	void DestroyTut(string objectName)
	{
		GameObject obj = GameObject.Find(objectName);
		if(obj != null)
		{
			Destroy(obj);
		}
	}

	private void SetArrowColor(GameObject mgTargetObject)
	{
		if(mgTargetObject.tag == "AIBall" || mgTargetObject.tag == "ball" || mgTargetObject.tag == "8Ball")
		{
			// Ball object names must parse as integers; the color table uses 1-based names as
			// 0-based indices.
			miSelectedBallIndex = int.Parse(mgTargetObject.name);
			mcArrowColor = _arrowColorManager.GetArrowColorOnBallIndex(miSelectedBallIndex - 1);
			secondLineRenderer.SetColors(mcArrowColor,new Color(mcArrowColor.r, mcArrowColor.g, mcArrowColor.b, 0));
		}
	}
}
