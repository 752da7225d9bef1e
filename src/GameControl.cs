/*
 * Runs a pool game between the player and a computer opponent. Each frame, Update waits about 100
 * counted frames after a shot and checks that every ball has slowed to 0.3 or less. It then
 * applies the break, foul and group rules and gives the next turn to the player or the AI by
 * turning their control scripts, stick and cameras on or off. The group methods tag balls 0–6 and
 * 8–14 for each side and fill the AI's target arrays, which OnAIFoul and AIPocketSelection read
 * when they use edge raycasts to place ball 15 and set the AI's aim and force. While the AI has
 * fouled, Update calls OnplayerScratch every frame, and the panel methods show or retire the
 * on-screen group and pause panels.
 */
using UnityEngine;

[System.Serializable]
public class GameControl : MonoBehaviour
{
	/// <summary>
	/// playerChance and aiChance mark whose turn it is. The turn branches in Update set them as a
	/// pair, and the pause and panel methods read them to pick which side's group panel to show or
	/// remove.
	/// </summary>
	public bool playerChance = true;
	public bool aiChance;
	public gameplay gamePlay;
	public UserControl usercontrol;
	/// <summary>
	/// counting and x form a settle delay. While counting is true, Update adds one to x each frame
	/// and samples ball speeds only once x passes 100. After a turn is resolved both are reset, and
	/// this class never sets counting back to true, so no later check runs until it is set again.
	/// </summary>
	public bool counting = true;
	public AIStick aistick;
	public AI ai;
	public int AIMode;
	public bool playerBallCl;
	public bool aiBallCl;
	/// <summary>
	/// allballs is indexed 0–15. Indices 0–14 are object balls. Index 7 is left out of open-table
	/// AI targeting and becomes the AI's target once AIpoints reaches 7. Index 15 is the ball the
	/// AI places, the player drags during ball-in-hand, and every shot strikes.
	/// </summary>
	public GameObject[] allballs;
	public bool AllBallStop ;
	public int time1 ;
	public int time2 ;
	public int x ;
	/// <summary>
	/// After the break, Update sums the first 15 entries. A total below 4, when the player pocketed
	/// none of their own balls, is a break foul.
	/// </summary>
	public int[] HsBreak;
	public bool breakshot = true;
	public bool groupAsigned;
	public int collisionTimes;
	public ball_fixposscript Ball_FixPos;
	public GameObject user_stick;
	public GameObject stick;
	/// <summary>
	/// In this class the group-assignment methods are the only code that raises playerpoints and
	/// AIpoints, adding one for each of a side's balls already inactive at that moment. When
	/// AIpoints equals 7, the AI switches to AIPocketSelection.
	/// </summary>
	public int playerpoints;
	public int AIpoints;
	/// <summary>
	/// fps0 is recomputed by Update every updateInterval (0.5 s) of real time, from the frames
	/// counted since lastInterval.
	/// </summary>
	float fps0 = 0;
	float updateInterval = 0.5F;
	double lastInterval;
	int frames = 0;
	public Camera cam;
	/// <summary>
	/// AIPocketSelection sets this to "Hole" plus the pocket index plus one, so index 2 gives
	/// "Hole3". After a player foul with AIpoints at 7, Update calls AIPocketSelection only when
	/// this equals "Y".
	/// </summary>
	public string TargetHoleNameAI;
	public string TargetHoleNamePlayer = "X";
	public bool animate;
	int xpos ;
	int ypos ;
	public bool playerwin ;
	public bool aiwin ;
	public GUIStyle style;
	public bool pause;
	public AudioSource bgaudio;
	/// <summary>
	/// These field initializers read Screen when the component is created; Start and every Update
	/// refresh them.
	/// </summary>
	float width = Screen.width;
	float height = Screen.height;
	bool playerfoulanimate;
	public int sub =1700;
	float prevSpeed = 0.0f;
	float startTime = 0.0f;
	Transform prevTransform;
	public Camera mainCam;
	public GameObject userChance;
	public GameObject cmpChance;
	public GameObject youAreStrep;
	public GameObject youAreSolid;
	public GameObject foul;
	public GameObject youWon;
	public GameObject youLost;
	public GameObject gameOver;
	public bool numberingDone;
	private bool onBreakFoul;
	/// <summary>
	/// This flag means the "you are solid/striped" message spawns at most once. LoadBallPanel and
	/// OnConfirmLoadBallPanel share it.
	/// </summary>
	private bool isballMessageLoaded = false;
	public GameObject[] achievment;
	public int onBreakBallsinPocket;
	public int oneshotBallspotted;
	/// <summary>
	/// continousShots counts consecutive player turns kept by pocketing. It resets on a foul or a
	/// turn change. It unlocks achievements 0 and 1 at exactly 3 and 7, and achievement 2 on a win
	/// with 7 or more.
	/// </summary>
	public int continousShots;
	private bool anyFoul;
	public int firstPotted ;
	public int onBreakballsPotted;
	public int onBreakBallPotted;
	public int previosPottedOnBreak;
	public bool divide;
	public int nonBreakBallPotted;
	public bool anyBallTouched;
	public bool playertrueCollision;
	public GameObject replacedBall;
	/// <summary>
	/// numberOfShots goes up by one on each player break or continuation turn and down by one on
	/// each AI continuation or AI miss. The win screen uses it for achievement 3.
	/// </summary>
	int numberOfShots;
	public SinglePlayerUIHandler uiHandler;
	public GameObject unpausePanel;
	public GameObject loadedPanel;
	public GameObject solidBall;
	public GameObject strepBall;
	
	/// <summary>
	/// Spawns the replacedBall prefab at the given ball's position with the given rotation and
	/// texture. It passes the prefab's ReplacedBall2 component the target transform, the original
	/// object and the original's current speed, taken as its velocity magnitude.
	/// </summary>
	public virtual void  ReplaceBall( GameObject orignal,  Quaternion rotations ,Texture texture,Transform target )
	{
		GameObject ball = Instantiate(replacedBall, orignal.transform.position, rotations) as GameObject;
		ReplacedBall2 rball = ball.GetComponent("ReplacedBall2") as  ReplacedBall2;
		rball.target = target;
		rball.orignalObject = orignal;
		rball.speed =  orignal.rigidbody.velocity.magnitude;
		ball.transform.rotation = rotations ;
		ball.renderer.material.mainTexture = texture;
	}
	
	void  Start ()
	{
		// Resets the "Network" preference to 0, finds the object named topCamera for the overhead
		// camera, applies the stored MusicVolume to the background audio, and caches the screen
		// size.
		PlayerPrefs.SetInt("Network",0);
		cam = GameObject.Find("topCamera").camera;
		bgaudio.volume =PlayerPrefs.GetFloat("MusicVolume");
		width = Screen.width;
		height = Screen.height;
		prevTransform = transform ;
	}
	
	void  FixedUpdate ()
	{
		// The first time ball 15 moves faster than 1, startTime takes Time.fixedDeltaTime, which
		// is the length of a physics step rather than a timestamp. Nothing in this class resets
		// it, so it is recorded only once.
		if( allballs[15].rigidbody.velocity.magnitude > 1 && startTime == 0)
			startTime = Time.fixedDeltaTime;
	}
	
	/// <summary>
	/// Hides the player's stick while ball 15 moves or the AI shoots. While nobody has won, it
	/// resolves each settled shot; after a win it shuts off all controls and shows the end screen.
	/// In either state it drives player ball-in-hand while an AI foul is pending.
	/// </summary>
	void  Update ()
	{
		// A squared speed above 0.01 means a speed above 0.1; comparing squares avoids taking a
		// square root.
		if( allballs[15].rigidbody.velocity.sqrMagnitude > 0.01f || aiChance)
			stick.renderer.enabled = false;
		width = Screen.width;
		height = Screen.height;
		if ( aiwin == false && playerwin == false) 
		{
			// Example: 30 frames counted over 0.5 s gives fps0 = 60. The counter then restarts for
			// the next half-second window.
			frames++;
			float time = Time.realtimeSinceStartup;
			if (time > lastInterval + updateInterval) {
				fps0 = (float)(frames / (time-lastInterval));
				frames = 0;
				lastInterval = time;
			}
			if ( counting) 
				x++;
						
			// The x > 100 gate delays the first speed sample. Without it, a check made before the
			// struck ball picked up speed would find every ball at or below 0.3 and end the turn
			// at once.
			if (counting && x > 100) {
				// The loop sets AllBallStop to false and stops at the first ball faster than 0.3.
				// It is true only if every ball is at or below that speed; with an empty array the
				// field keeps its previous value.
				foreach (GameObject ball in allballs) {
					if (ball.rigidbody.velocity.magnitude > 0.3f) {
						AllBallStop = false;
						break;
					} else {
						AllBallStop = true;
					}
				}
				// Break resolution runs at most once. It waits until usercontrol.playerFirstShot
				// is set, then clears breakshot here.
				if ( AllBallStop && breakshot && usercontrol.playerFirstShot) 
				{
					
					int Hsbreaksum = 0;
					breakshot = false;
					for (int o = 0; o < 15; o++) {
						Hsbreaksum += HsBreak[o];
					}
					// Example: if HsBreak sums to 3 and playerBallCl is false, the foul prefab is
					// shown and OnAIFoul positions ball 15 for the AI. The turn then passes
					// through the player-miss branch below, where onBreakFoul suppresses the
					// computer-turn message.
					if (Hsbreaksum < 4 && !playerBallCl)
					{
						animate = true;
						Instantiate(foul, Vector3.zero, Quaternion.identity);
						onBreakFoul = true;
						anyFoul = true;
						OnAIFoul();
					}
					
					
					// After a clean break with at least one ball pocketed and divide set,
					// DivideGroup assigns groups from onBreakBallPotted, the number of the
					// pocketed ball.
					if (onBreakballsPotted >= 1 && divide && !Ball_FixPos.playerFoul) {
						
							DivideGroup(onBreakBallPotted);
					}
					
				}
				else if (AllBallStop && !breakshot && !groupAsigned && !Ball_FixPos.AIFoul && !Ball_FixPos.playerFoul ) {
					// Outside the break, groups are assigned from nonBreakBallPotted only while
					// they are still open and only when the shot ended without a foul on either
					// side.
					DivideGroupNonBreak();
				}
				if ( AllBallStop )
				{
					// The per-shot counters are cleared as soon as the table settles, before the
					// turn decision below reads any flags.
					oneshotBallspotted = 0;
					collisionTimes =0;
					// After the break, a settled shot that touched no ball is a foul for whichever
					// side was shooting. This sets the flag that the branches below act on.
					if( anyBallTouched == false && breakshot == false)
					{
						if( playerChance)
						{
							Ball_FixPos.playerFoul = true;
						}
						else
						{
							Ball_FixPos.AIFoul = true;
						}
						
					}
					anyBallTouched = false;
					
					// The branches are tried in order and at most one runs: pending break, player
					// foul, AI foul, player miss, player continuation, AI continuation, AI miss.
					if (breakshot) 
					{
						
						
						// breakshot is still true here only when the break branch above was
						// skipped, for example because usercontrol.playerFirstShot was false. The
						// player keeps the turn and numberOfShots counts it.
						gamePlay.enabled = true;
						stick.renderer.enabled = true;
						aistick.enabled = false;
						ai.enabled = false;
						playerChance = true;
						animate = true;
						playerChance = true;
						aiChance = false;
						
						numberOfShots++;
					
					} 
					else if (Ball_FixPos.playerFoul) 
					{
						
						// On a player foul the AI gets ball-in-hand. OnAIFoul moves ball 15 to the
						// AI's chosen spot and sets its aim before the foul prefab appears.
						continousShots = 0;
						firstPotted = 0;
						stick.renderer.enabled = false;
						Ball_FixPos.playerFoul = false;
						gamePlay.enabled = false;
						usercontrol.enabled = false;
						
						anyFoul = true;
						aistick.enabled = true;
						
						playerfoulanimate = true;
						playerChance = false;
						aiChance = true;
						if( !breakshot)
						LoadUnpausePanel();
						cam.enabled = true;
						mainCam.enabled = false; 
						OnAIFoul();
						Ball_FixPos.playerFoul = false;
						Instantiate(foul, Vector3.zero, Quaternion.identity);
						// While AIpoints is not 7, the AI is started through ai.playai. At 7, the
						// ball-7 aim from AIPocketSelection runs here only when TargetHoleNameAI
						// is "Y".
						if(AIpoints!=7)
							ai.playai = true;
						else
						{
							if(TargetHoleNameAI == "Y")
								AIPocketSelection();
						}
					}
					else if (Ball_FixPos.AIFoul) 
					{
						// On an AI foul the foul panel replaces the loaded panel and
						// OnplayerScratch starts player ball-in-hand. Update keeps calling it
						// every frame until Ball_FixPos.AIFoul is cleared.
						firstPotted = 0;
						continousShots = 0;
						
						Destroy(loadedPanel);
						uiHandler.OnFoulLoadPanel();
						aistick.enabled = false;
						ai.enabled = false;
						OnplayerScratch();
						
					} 
					else if ( playerChance && playerBallCl == false)
					{
						
						// The player pocketed none of their own group, so control, stick and
						// camera switch to the AI. The unpause panel is loaded unless a break is
						// still pending.
						firstPotted = 0;
						continousShots = 0;
						gamePlay.enabled = false;
						usercontrol.enabled = false;	
						stick.renderer.enabled = false;
						aistick.enabled = true;

						ai.enabled = true;
						playerChance = false;
						animate = true;
						aiChance = true;
						if( !breakshot)
						LoadUnpausePanel();
						cam.enabled = true; 
						cam.enabled = true; 
						mainCam.enabled = false;
						// onBreakFoul is used up here. After a break foul the foul prefab has
						// already appeared, so the computer-turn message is skipped once and the
						// flag is cleared.
						if(!onBreakFoul)
							Instantiate(cmpChance, Vector3.zero, Quaternion.identity);
						onBreakFoul = false;
						if(AIpoints!=7)
						{
							playerChance = false;
							aiChance = true;
							ai.playai = true;
						}
						else
						{
							AIPocketSelection();
						}
						
						
					}
					else if ( playerChance &&  playerBallCl == true)
					{
						// The player pocketed an own-group ball and keeps the turn. continousShots
						// grows, and reaching exactly 3 or 7 unlocks achievement 0 or 1.
						numberOfShots++;
						gamePlay.enabled = true;	
						usercontrol.enabled = true;
						aistick.enabled = false; 
						ai.enabled = false;
						playerChance = true;
						if( !breakshot)
						LoadUnpausePanel();
	
						continousShots++;
						if(continousShots == 3)
							AcheivementDispaly(0);
						else if(continousShots == 7)
							AcheivementDispaly(1);
						
						// The player's turn follows usercontrol.activateTopCamera. Every branch
						// that hands the turn to the AI enables the top camera instead.
						if( usercontrol.activateTopCamera )
						{
							cam.enabled = true;
							mainCam.enabled = false;
						
						}
						else
						{
							cam.enabled = false;
							mainCam.enabled = true;
						
						}
						animate = true;
						playerChance = true;
						aiChance = false;
						Instantiate(userChance, Vector3.zero,Quaternion.identity);
					} 
					else if ( aiChance && aiBallCl == true)
					{
						// The AI pocketed an own-group ball and shoots again. numberOfShots drops
						// by one and the player's streak resets.
						gamePlay.enabled = false;
						usercontrol.enabled = false;
						numberOfShots--;
						continousShots = 0;
						
						cam.enabled = true; 
						cam.enabled = true; 
						mainCam.enabled = false;
						animate = true;
						
						Instantiate(cmpChance, Vector3.zero,Quaternion.identity);
						if(Ball_FixPos.playerFoul)
						{
							stick.renderer.enabled = false;
							Ball_FixPos.playerFoul = false;
						}
						aistick.enabled = true;
						ai.enabled = true;
						playerChance = false;
						aiChance = true;
						if( !breakshot)
						LoadUnpausePanel();
						if(AIpoints!=7)
						{
							ai.playai = true;
						}
						else
						{
							AIPocketSelection();
						}
					}
					else if ( aiChance && aiBallCl == false)
					{
						// The AI missed, so control returns to the player with the chosen camera
						// and the player-turn message. numberOfShots drops by one.
						numberOfShots--;
						firstPotted = 0;
						gamePlay.enabled = true;	
						usercontrol.enabled = true;
						continousShots = 0;
						aistick.enabled = false;
						ai.enabled = false;
						playerChance = true;
						animate = true;
						if( usercontrol.activateTopCamera )
						{
							cam.enabled = true;
							mainCam.enabled = false;
						}
						else
						{
							cam.enabled = false;
							mainCam.enabled = true;
						}
						playerChance = true;
						aiChance = false;
						if( !breakshot)
						LoadUnpausePanel();
						Instantiate(userChance, Vector3.zero, Quaternion.identity);
					}
					// After any branch the pocket flags are cleared, counting is switched off and
					// x goes back to 0. The next settle check therefore starts counting from zero
					// frames.
					aiBallCl = false;
					playerBallCl = false;
					AllBallStop = false;
					counting = false;
					x = 0;
					playertrueCollision = false;
				}
			}
			
		}
		else 
		{
			//Send false to scripts on game over
			gamePlay.enabled = false;
			usercontrol.enabled = false;
			stick.renderer.enabled = false;
			aistick.enabled = false;
			ai.enabled = false;
			// The end screen spawns only once, because gameOver stays non-null afterwards.
			// CheckSpeed holds it back until every ball has settled.
			if( gameOver == null && CheckSpeed() )
			{
				if( playerwin)
				{
					gameOver = Instantiate(youWon, youWon.transform.position, Quaternion.identity) as GameObject ;
					if(continousShots>=7)
						AcheivementDispaly(2);
					// 8/numberOfShots is integer division, so the product is 100 only for 5 to 8
					// shots. For example, 6 shots gives 8/6 = 1, while 9 gives 0 and 4 gives 2.
					// The check above prevents division by zero.
					if(numberOfShots>0)
						if(8/numberOfShots*100 == 100)
							AcheivementDispaly(3);
					// Achievement 9 depends on the stored GuideLines preference being 1.
					// Achievement 4 requires that no foul was recorded during the game.
					if( PlayerPrefs.GetInt("GuideLines") == 1)
						AcheivementDispaly(9);
					if(anyFoul == false)
						AcheivementDispaly(4);
				}
				else
					gameOver = Instantiate(youLost, youLost.transform.position, Quaternion.identity) as GameObject;
			}
		}
		
		
		// This runs every frame in both game states. While an AI foul is pending and every ball is
		// at or below 0.3, it calls OnplayerScratch so the player can move ball 15.
		if( Ball_FixPos.AIFoul )
		{
			// This local hides the AllBallStop field, which keeps its own value. The bare block
			// after the if acts as an else, because it runs only when break was not reached.
			bool AllBallStop = false ;
			foreach (GameObject ball in allballs) 
			{
				if (ball.rigidbody.velocity.magnitude > 0.3f) {
					AllBallStop = false;
					break;
				} {
					AllBallStop = true;
				}
			}
			if ( AllBallStop )
				OnplayerScratch();
		}
	}	
	
	/// <summary>
	/// Returns true when no ball moves faster than 0.3, using the same scan as Update. An empty
	/// allballs array returns false.
	/// </summary>
	public virtual bool CheckSpeed()
	{
		bool AllBallStop = false ;
		foreach (GameObject ball in allballs) {
			if (ball.rigidbody.velocity.magnitude > 0.3f) {
				AllBallStop = false;
				break;
			} {
				AllBallStop = true;
			}
		}
		return AllBallStop;
	}
	
	/// <summary>
	/// Gives the AI indices 0–6, stored at the matching ai.AiBall and ai.AIBall slots, and the
	/// player indices 8–14; index 7 keeps its tag. Balls already inactive add a point to their
	/// side. After the first call, groupAsigned makes this and the other three assignment methods
	/// return at once.
	/// </summary>
	public virtual void AIBalls1To7()
	{
		if( groupAsigned )
			return;
		for (int i =0; i < 7; i++) {
			
			allballs [i].tag = "AIBall";
            ai.AiBall[i] = allballs[i].transform;
            ai.AIBall[i] = allballs[i];
			if( !allballs[i].active)
				AIpoints++;
		}
		for (int i =8; i <= 14; i++) {
			
			allballs [i].tag = "ball";
			if( !allballs[i].active)
				playerpoints++;
		}						
		groupAsigned = true; 
	}	
	
	/// <summary>
	/// Gives the AI indices 8–14 and the player indices 0–6. Its body matches PlayerBalls1To7,
	/// since both leave the player with 0–6.
	/// </summary>
	public virtual void AIBalls9To15() 
	{
		if( groupAsigned )
			return;
        // j packs ball index 8 into AI slot 0 through index 14 into slot 6.
        int j = 0;
		for (int i = 8; i <= 14; i++) {
			allballs [i].tag = "AIBall";
            ai.AiBall[j] = allballs[i].transform;
            ai.AIBall[j] = allballs[i];
            j++;
			if( !allballs[i].active)
				AIpoints++;
		}
		for (int i = 0; i <= 6; i++) {
			allballs [i].tag = "ball";
			if( !allballs[i].active)
				playerpoints++;
		}
		groupAsigned = true; 
	}	
	
	/// <summary>
	/// The player receives indices 0–6, which DivideGroup reaches for balls numbered 1–7, and the
	/// AI receives 8–14. For example, two of indices 0–6 pocketed before assignment give
	/// playerpoints 2.
	/// </summary>
	public virtual void PlayerBalls1To7() 
	{
		if( groupAsigned )
			return;
        int j = 0;
		for (int i = 8; i <= 14; i++) {
			allballs [i].tag = "AIBall";
            ai.AiBall[j] = allballs[i].transform;
            ai.AIBall[j] = allballs[i];
            j++;
			if( !allballs[i].active)
				AIpoints++;
		}
		for (int i = 0; i <= 6; i++) {
			allballs [i].tag = "ball";
			if( !allballs[i].active)
				playerpoints++;
		}
		groupAsigned = true; 
	}	
	
	/// <summary>
	/// The player receives indices 8–14 and the AI receives 0–6 at the same slot numbers; the
	/// result matches AIBalls1To7.
	/// </summary>
	public virtual void PlayerBalls9To15()
	{
		if( groupAsigned )
			return;
		for (int i =0; i <= 6; i++) {
			allballs [i].tag = "AIBall";
            ai.AiBall[i] = allballs[i].transform;
            ai.AIBall[i] = allballs[i];
			if( !allballs[i].active)
				AIpoints++;
		}
		for (int i = 8; i <= 14; i++) {
			allballs [i].tag = "ball";
			if( !allballs[i].active)
				playerpoints++;
		}
		groupAsigned = true; 
	} 
	
	
	/// <summary>
	/// Works out the AI's ball-in-hand: puts ball 15 behind a chosen target and sets ai.stickdir,
	/// ai.force and the stick direction. It tries a straight shot with a clear full-width line to a
	/// pocket, keeping the nearest pocket, then an angled shot along a rail near a pocket, then a
	/// free spot beside any target ball.
	/// </summary>
	public virtual void OnAIFoul()
	{
		// Ball 15 is released from any kinematic or frozen state so the code below can move it and
		// the AI can strike it.
		allballs [15].rigidbody.isKinematic = false;
		allballs[15].rigidbody.useGravity = true;
		allballs [15].rigidbody.constraints = RigidbodyConstraints.None;
		if( groupAsigned )
		{
			float[,] dist = new float[8,6];
			float minDist = 100;
			int minBall = 0,minHole=0;
			bool stickPlacable = false,lineRayOnBall = false;
			// With groups assigned, the candidates are the AI's own slots. Once AIpoints is 7 slot
			// 7 is scanned too, so ai.AIBall and ai.AiBall need at least eight entries.
			int ballNumber =7;
			if( AIpoints == 7)
				ballNumber =8;
			
			for (int i=0; i < ballNumber ; i++) {
				if( ai.AIBall[i].active)
				{
					for (int ball =0; ball < 6; ball++) {
						//move empty to center of the ball to be hit
						ai.AIEmpty.position = ai.AiBall[i].position ;
						//get direction between balls and holes
						Vector3 dir = (ai.Holes[ball].position - ai.AiBall[i].position).normalized;
						
						//get sideway parallels
						Vector3 parallel = Vector3.Cross(dir,ai.AIEmpty.up).normalized;
						// Two rays start half a diameter to each side of the ball, perpendicular
						// to the pocket direction. Both must reach a Hole collider, which proves
						// the whole width of the ball has a clear path.
						Vector3 startLightRay1 = ai.AiBall[i].position +( parallel * ai.diameter /2);
						Vector3 startLightRay2 = ai.AiBall[i].position + (-parallel * ai.diameter /2);
						
						RaycastHit hit = new RaycastHit();
						RaycastHit hit2 = new RaycastHit();
						//check rays on correct balls
						if ( Physics.Raycast( startLightRay1 , dir , out hit ,Mathf.Infinity ) && hit.collider.tag == "Hole" &&
						     Physics.Raycast( startLightRay2 , dir , out hit2 ,Mathf.Infinity ) && hit2.collider.tag == "Hole")
						{
							//check for presence of object between ball and hole
							if( !Physics.Raycast(startLightRay1 , -dir, out hit , ai.diameter * 1.5f) )
							{
								if( !Physics.Raycast(startLightRay2  , -dir, out hit2 , ai.diameter * 1.5f))
								{
									// Both edge rays also found nothing within 1.5 diameters
									// behind the ball, so ball 15 has room there. Across all such
									// ball and pocket pairs, the shortest ball-to-pocket distance
									// is kept, starting from a limit of 100.
									dist[i, ball] = (ai.Holes[ball].position - ai.AiBall[i].position).magnitude;
									if( dist[i, ball] < minDist )
									{
										minDist  = dist[i, ball] ;
										minBall = i;
										minHole = ball;
										lineRayOnBall = true;
									}
								}
							}
						}
						else if( !lineRayOnBall && !stickPlacable  && ( (ai.Holes[ball].position - ai.AiBall[i].position).magnitude < 7.7f)   )
						{
							// This angled fallback is tried only while no straight shot is known
							// and the ball lies within 7.7 of the pocket. One edge ray reaching a
							// Hole while the other reaches a board means the path runs along a
							// rail into that pocket.
							if( Physics.Raycast( startLightRay1 , dir , out hit ,Mathf.Infinity ) && Physics.Raycast( startLightRay2 , dir , out hit2 ,Mathf.Infinity ))
							{
								if( hit.collider.tag == "Hole" && hit2.collider.tag =="board" ||
								   hit.collider.tag == "board" && hit2.collider.tag =="Hole")
								{
									Vector3 stickplace = Vector3.zero;
									Vector3 stickdir = Vector3.zero;
									Vector3 startLightRay3 ;
									Vector3 startLightRay4 ;
									Vector3 parallel2 ;
									RaycastHit AihitStickLine;
									RaycastHit AihitStickLine2;
									ai.AIEmpty.position = ai.AiBall[i].position ;
									// In each branch, stickdir points from the Hole collider that
									// was hit through the ball's centre, which is the side ball 15
									// must sit on. stickplace lies half a diameter further along
									// that line.
									if( hit.collider.name == "Hole3" || hit.collider.name == "Hole6")
									{
										if( hit2.collider.tag =="board")
										{	
											stickdir = (ai.AiBall[i].position - hit.collider.gameObject.transform.position).normalized;
											stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
										}
										else if( hit.collider.tag == "board")
										{
											if( hit2.collider.name == "Hole3" || hit2.collider.name == "Hole6")
											{
												stickdir = (ai.AiBall[i].position - hit2.collider.gameObject.transform.position).normalized;
												stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
												
											}
										}
										else
										{
											if( hit.collider.tag == "Hole")
											{
												stickdir = (ai.AiBall[i].position - hit.collider.gameObject.transform.position).normalized;
												stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
											}
											else 
											{
												if(hit2.collider.tag == "Hole")
												{
													stickdir = (ai.AiBall[i].position - hit2.collider.gameObject.transform.position).normalized;
													stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
												}
											}
										}
									}
									else
									{
										if( hit.collider.tag == "Hole")
										{
											stickdir = (ai.AiBall[i].position - hit.collider.gameObject.transform.position).normalized;
											stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
										}
										else 
										{
											if(hit2.collider.tag == "Hole")
											{
												stickdir = (ai.AiBall[i].position - hit2.collider.gameObject.transform.position).normalized;
												stickplace = ai.AiBall[i].position + (stickdir * ai.diameter /2);
											}
										}
									}
									
									
									
									// Edge rays check the 1.5-diameter space behind the ball along
									// stickdir. A ray that hits nothing, or stops at a board, is
									// accepted.
									ai.stickdir = (stickplace -ai.AiBall[i].position).normalized;
									parallel2 = Vector3.Cross(ai.stickdir,ai.AIEmpty.up).normalized;
									startLightRay3 = ai.AiBall[i].position +( parallel2 * ai.diameter /2);
									startLightRay4 = ai.AiBall[i].position +( -parallel2 * ai.diameter /2);
									
									
									
									if (!Physics.Raycast(startLightRay3 , stickdir , out AihitStickLine ,ai.diameter * 1.5f) || 
									    Physics.Raycast(startLightRay3 , stickdir , out AihitStickLine ,ai.diameter * 1.5f) &&  AihitStickLine.collider.tag == "board"  )
									{
										if (!Physics.Raycast(startLightRay4 , stickdir , out AihitStickLine2  ,ai.diameter * 1.5f) || 
										    Physics.Raycast(startLightRay4 , stickdir , out AihitStickLine2  ,ai.diameter * 1.5f) &&  AihitStickLine2.collider.tag == "board")
										{
											// Ball 15 goes 1.5 diameters behind the target and the
											// aim is reversed toward the pocket. Setting i to 8
											// and ball to 6 ends both loops after this pass, since
											// ballNumber is at most 8 and there are six pockets.
											allballs[15].transform.position = ai.AiBall[i].position + (stickdir * ai.diameter * 1.5f);
											stickPlacable = true;
											ai.stickdir = -stickdir;
											ai.force = (int)ai.SetSpeed(ai.Holes[ball].position, allballs[15].transform.position, ai.stickdir, 3);
											i = 8;
											ball = 6;
											ai.SetStickDirection(ai.stickdir);
										}
									}
									

								}
							}
						}
					}
				}
			}
		
			
			// For the straight shot, ball 15 goes two diameters behind the chosen ball on the
			// pocket line. The aim is then flipped to run from ball 15 through the ball into
			// minHole.
			if (lineRayOnBall) {
				
				ai.stickdir = (ai.AiBall [minBall].position - ai.Holes [minHole].position).normalized;
				allballs[15].transform.position = ai.AiBall [minBall].position + ai.stickdir * ai.diameter * 2;
				ai.stickdir = -ai.stickdir;
				ai.force = (int)ai.SetSpeed(ai.Holes [minHole].position, allballs[15].transform.position, ai.stickdir, 3);
				ai.holeSelected = ai.Holes [minHole];
				
				ai.SetStickDirection(ai.stickdir);
			}
			// If no shot was found, each active candidate gets four spots 1.5 diameters to its
			// right, left, front and back, raised by a third of a diameter. The first spot with no
			// collider in a half-diameter sphere, beside a ball standing on the collider named
			// base, receives ball 15.
			if ( !lineRayOnBall && !stickPlacable)
			{
				int ball = 0;
				for (int i =0; i < ballNumber; i++) {
					if( ai.AIBall[i].active == true)
					{
						ai.AIEmpty.position = ai.AiBall[i].position;
						Vector3 parallel1 = ai.AIEmpty.position+ ai.AIEmpty.up *  (ai.diameter /3);
						Vector3 spot1 = parallel1 + (ai.AIEmpty.right) *  (ai.diameter + ai.diameter/2);
						Vector3 spot2 = parallel1 + (-ai.AIEmpty.right) * (ai.diameter + ai.diameter/2);
						Vector3 spot3 = parallel1 + (ai.AIEmpty.forward) * (ai.diameter + ai.diameter/2);
						Vector3 spot4 = parallel1 + (-ai.AIEmpty.forward) * (ai.diameter + ai.diameter/2);
                        RaycastHit hit = new RaycastHit();
						bool baseCheck = false;
						// baseCheck is true only when a short downward ray from the ball's centre
						// hits a collider named base. Spots beside a ball that is not on that
						// collider are rejected.
						if( Physics.Raycast( ai.AIEmpty.position , -Vector3.up , out hit , ai.diameter /2 ))
							if( hit.collider.name == "base" )
								baseCheck = true;

						if( !Physics.CheckSphere(spot1 , ai.diameter /2 )  && baseCheck != false)
						{
							allballs[15].transform.position = spot1;
							ball = i;
							i=  ballNumber;
						}
						else if( !Physics.CheckSphere(spot2 , ai.diameter /2) && baseCheck != false)
						{
							allballs[15].transform.position = spot2;
							ball = i;
							i=  ballNumber;
						}
						else if( !Physics.CheckSphere(spot3 , ai.diameter /2 ) && baseCheck != false)
						{
							allballs[15].transform.position = spot3;
							ball = i;
							i=  ballNumber;
						}
						else if( !Physics.CheckSphere(spot4 , ai.diameter /2) )
						{
							if(baseCheck)
							{
								allballs[15].transform.position = spot4;
								ball = i;
								i=  ballNumber;	
							}
						}
					} 
					
					// This runs on every pass of the loop, including for inactive balls, so ball
					// 15's height is pinned to the same fixed y even when no spot was found.
					float y = -0.4905274f ;
					Vector3 temp = allballs[15].transform.position;
					temp.y = y;
					allballs[15].transform.position = temp;
				}			
				// If no spot qualified, ball stays 0 and ball 15 keeps its previous x and z. The
				// AI then aims from there at slot 0.
				ai.stickdir = (ai.AiBall [ball].position - allballs[15].transform.position).normalized;
				ai.force = (int)ai.SetSpeed(ai.AiBall [ball].position, allballs[15].transform.position, ai.stickdir, 3);
				ai.SetStickDirection(ai.stickdir);
			}
		}
		else {
			
			// Groups are open, so any ball but the eight ball (index 7) is a candidate.
			float[,] dist = new float[15,6];
			// This repeats the assigned-group search over allballs indices 0–14 directly, skipping
			// index 7. Setting i to 15 ends its loops.
			float minDist = 100;
			int minBall = 0,minHole=0;
			bool stickPlacable = false,lineRayOnBall = false;
		
			for (int i=0; i < 15 ; i++) {
				if( allballs[i].active && i!= 7)
				{
					for (int ball =0; ball < 6; ball++) {
						//move empty to center of the ball to be hit
						ai.AIEmpty.position = allballs[i].transform.position;
						
						//get direction between balls and holes
						Vector3 dir = (ai.Holes[ball].position - allballs[i].transform.position).normalized;
						
						//get sideway parallels
						Vector3 parallel = Vector3.Cross(dir,ai.AIEmpty.up).normalized;
						
						//get the parallel rays to target ball
						Vector3 startLightRay1 = allballs[i].transform.position +( parallel * ai.diameter /2);
						Vector3 startLightRay2 = allballs[i].transform.position + (-parallel * ai.diameter /2);
						
						RaycastHit hit = new RaycastHit();
						RaycastHit hit2 = new RaycastHit();
						
						if ( Physics.Raycast( startLightRay1 , dir , out hit ,Mathf.Infinity ) && hit.collider.tag == "Hole" &&
						     Physics.Raycast( startLightRay2 , dir , out hit2 ,Mathf.Infinity ) && hit2.collider.tag == "Hole")
						{
							//check for balls in front by casting another ray from ball to hole
							if( !Physics.Raycast(startLightRay1 , -dir, out hit , ai.diameter * 1.5f) )
							{
								if( !Physics.Raycast(startLightRay2  , -dir, out hit2 , ai.diameter * 1.5f))
								{
									dist[i, ball] = (ai.Holes[ball].position - allballs[i].transform.position).magnitude;
									if( dist[i, ball] < minDist )
									{
										minDist  = dist[i, ball] ;
										minBall = i;
										minHole = ball;
										lineRayOnBall = true;
									}
								}
							}
						}
						else if( !lineRayOnBall && !stickPlacable && ( (ai.Holes[ball].position - allballs[i].transform.position).magnitude < 7.7f)   )
						{
							if( Physics.Raycast( startLightRay1 , dir , out hit ,Mathf.Infinity ) && Physics.Raycast( startLightRay2 , dir , out hit2 ,Mathf.Infinity ))
							{
								if( hit.collider.tag == "Hole" && hit2.collider.tag == "board" || 
								   hit.collider.tag == "board" && hit2.collider.tag == "Hole" )
								{
									Vector3 stickplace = Vector3.zero;
									Vector3 stickdir = Vector3.zero;
									Vector3 parallel2 ;
									Vector3 startLightRay5 ;
									Vector3 startLightRay6 ;
									RaycastHit aihitStickLine;
									RaycastHit aihitStickLine2;
									ai.AIEmpty.position = allballs[i].transform.position ;
									if( hit.collider.name == "Hole3" || hit.collider.name == "Hole6")
									{
										if( hit2.collider.tag =="board")
										{	
											stickdir = (allballs[i].transform.position - hit.collider.gameObject.transform.position).normalized;
											stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
										}
										else if( hit.collider.tag == "board")
										{
											if( hit2.collider.name == "Hole3" || hit2.collider.name == "Hole6")
											{
												stickdir = (allballs[i].transform.position - hit2.collider.gameObject.transform.position).normalized;
												stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
												
											}
										}
										else
										{
											if( hit.collider.tag == "Hole")
											{
												stickdir = (allballs[i].transform.position - hit.collider.gameObject.transform.position).normalized;
												stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
											}
											else 
											{
												if(hit2.collider.tag == "Hole")
												{
													stickdir = (allballs[i].transform.position - hit2.collider.gameObject.transform.position).normalized;
													stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
												}
											}
										}
									}
									else
									{
										if( hit.collider.tag == "Hole")
										{
											stickdir = (allballs[i].transform.position - hit.collider.gameObject.transform.position).normalized;
											stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
										}
										else 
										{
											if(hit2.collider.tag == "Hole")
											{
												stickdir = (allballs[i].transform.position - hit2.collider.gameObject.transform.position).normalized;
												stickplace = allballs[i].transform.position + (stickdir * ai.diameter /2);
											}
										}
									}
									
									
									
									ai.stickdir = (stickplace -allballs[i].transform.position).normalized;
									parallel2 = Vector3.Cross(ai.stickdir,ai.AIEmpty.up).normalized;
									startLightRay5 = allballs[i].transform.position +( parallel2 * ai.diameter /2);
									startLightRay6 = allballs[i].transform.position +( -parallel2 * ai.diameter /2);
									
									
									if( !Physics.Raycast(startLightRay5 , stickdir , out aihitStickLine  , ai.diameter * 1.5f ) || 
									    Physics.Raycast( startLightRay5 , stickdir , out aihitStickLine , ai.diameter * 1.5f ) &&  aihitStickLine.collider.tag == "board"  )
									{
										if (!Physics.Raycast(startLightRay6 , stickdir , out aihitStickLine2 , ai.diameter * 1.5f  ) || 
										    Physics.Raycast(startLightRay6 , stickdir , out aihitStickLine2 , ai.diameter * 1.5f ) &&  aihitStickLine2.collider.tag == "board")
										{
											allballs[15].transform.position = allballs[i].transform.position + (stickdir * ai.diameter * 1.5f);
											stickPlacable = true;
											ai.stickdir = -stickdir;
											// The angled open-table shot passes 4 to SetSpeed,
											// where the grouped case passes 3. It also records the
											// pocket in ai.holeSelected.
											ai.force = (int)ai.SetSpeed(ai.Holes[ball].position, allballs[15].transform.position, ai.stickdir, 4);
											ai.holeSelected = ai.Holes[ball];
											// i = 15 stops the outer loop.
											i = 15;
											ball = 6;
										}
									}
									


								}
							}
						}
					} 
				}
			}
			
			
			// The force is computed in two stages; the second stage feeds the first result into
			// SetSpeed between the target and ball 15. The result is then clamped: above 600
			// becomes 600, and zero or below becomes 200.
			if (lineRayOnBall) {

				ai.stickdir = (allballs[minBall].transform.position - ai.Holes [minHole].position).normalized;
				allballs[15].transform.position = allballs[minBall].transform.position + ai.stickdir * ai.diameter * 2;
				ai.stickdir = -ai.stickdir;
				ai.force = (int)ai.SetSpeed(ai.Holes[minHole].position, allballs[minBall].transform.position, ai.stickdir, 3);
				ai.force = (int)ai.SetSpeed(allballs[minBall].transform.position, allballs[15].transform.position, ai.stickdir, ai.force);
				ai.holeSelected = ai.Holes[minHole];
				if( ai.force > 600)
					ai.force = 600;
				
				else if( ai.force <= 0)
					ai.force = 200;
				ai.SetStickDirection(ai.stickdir);
				
			}
			// The open-table fallback uses the same four spots but without the base check, again
			// skipping index 7.
			if ( !lineRayOnBall && !stickPlacable)
			{
				int ball = 0;
				for (int i =0; i < 15; i++) {
					if( allballs[i].active == true && i!=7 )
					{
						
						ai.AIEmpty.position = allballs[i].transform.position;
						Vector3 parallel1 = ai.AIEmpty.position+ ai.AIEmpty.up *  (ai.diameter /3);
						Vector3 spot1 = parallel1 + (ai.AIEmpty.right) *  (ai.diameter + ai.diameter/2);
						Vector3 spot2 = parallel1 + (-ai.AIEmpty.right) * (ai.diameter + ai.diameter/2);
						Vector3 spot3 = parallel1 + (ai.AIEmpty.forward) * (ai.diameter + ai.diameter/2);
						Vector3 spot4 = parallel1 + (-ai.AIEmpty.forward) * (ai.diameter + ai.diameter/2);
						if( !Physics.CheckSphere(spot1 , ai.diameter /2) )
						{
							allballs[15].transform.position = spot1;
							ball = i;
							i=  15;
						}
						else if( !Physics.CheckSphere(spot2 , ai.diameter /2) )
						{
							allballs[15].transform.position = spot2;
							ball =i;
							i=  15;
						}
						else if( !Physics.CheckSphere(spot3 , ai.diameter /2) )
						{
							allballs[15].transform.position = spot3;
							ball = i;
							i=  15;
						}
						else if( !Physics.CheckSphere(spot4 , ai.diameter /2 ))
						{
							allballs[15].transform.position = spot4;
							ball = i;
							i=  15;
						}
					}
					float y = -0.4905274f ;
					Vector3 temp = allballs[15].transform.position;
					temp.y = y;
					allballs[15].transform.position = temp;
				}			
				
				ai.stickdir = (allballs[ball].transform.position - allballs[15].transform.position).normalized;
				ai.force = (int)ai.SetSpeed(allballs[ball].transform.position, allballs[15].transform.position, ai.stickdir, 4);
				ai.SetStickDirection(ai.stickdir);
			}
		}
	}
	
	
	/// <summary>
	/// Aims the AI at ball 7. It takes the first pocket whose cut angle is small enough and whose
	/// paths are clear. If none qualifies, it picks a random pocket and retries on that pocket
	/// alone, then falls back to a rail shot or a direct hit. Results go into TargetHoleNameAI,
	/// ai.stickdir, ai.force and ai.holeSelected.
	/// </summary>
	public virtual void AIPocketSelection()
	{
		allballs [15].rigidbody.isKinematic = false;
		allballs[15].rigidbody.useGravity = true;
		float[,] dist = new float[1,6];
		dist[0,2] = -1;
		dist[0,5] = -1;
		float mindist = 100;
		int minHole = -1;
		bool lineRayOnBall = false;
		bool anyHolePocketabel = false;
		bool boundaryShot = false;
		float  maxangle;
		Vector3 ballToLinesCenter  = new Vector3();
		// The loop stops at the first pocket that sets minHole. Every case from 0 to 5 only
		// breaks, so the switch lets all six pockets through.
		for (int i = 0; i < 6 && minHole == -1; i++) { 
			switch (i) {
				case 2:
					break;
				
				case 5:
					break;
				
				case 0:
					break;
				
				case 1:
					break;
				
				case 3:
					break;
				
				case 4:
					break;
				
				default:
					continue;
			}
			
			//get max angle between ball and hole of white and ball to evaluate pocketable balls
			
			float hip = (allballs[7].transform.position - allballs[15].transform.position).magnitude;
			
			// Example: with a diameter of 1 and ball 7 two units from ball 15, asin(0.5) is 0.5236
			// rad, which times 57.29578 is 30 degrees. maxangle is then 60, and any pocket needing
			// a larger cut is skipped.
			float Ahip = Mathf.Asin(ai.diameter /hip );
			
			maxangle = 90 - Ahip * 57.29578f; 
			
			// The angle is measured between ball 7's line to the pocket and ball 15's line to ball
			// 7, which is how far the shot must cut ball 7.
			if (Vector3.Angle ((ai.Holes [i].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized) > maxangle)
				continue; 
			
			dist[0, i] = Vector3.Angle ((ai.Holes [i].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized); 
			
			if (dist[0, i] < mindist) {
				
				// dirToPocketBlackBall is the point one diameter behind ball 7 on the pocket line.
				// Ball 15's centre must be there at contact to send ball 7 straight in.
				Vector3 dirToBlackBall = (ai.Holes [i].position - allballs[7].transform.position).normalized;
				Vector3 dirToPocketBlackBall = allballs[7].transform.position +( -dirToBlackBall * ai.diameter);
					
				ai.AIEmpty.position = allballs[7].transform.position;
				Vector3 parallel = Vector3.Cross(ai.AIEmpty.up, dirToBlackBall).normalized;
				//Extreme parallel rays
				Vector3 pocOne = allballs[7].transform.position + (parallel * (ai.diameter) / 2);
				Vector3 pocTwo = allballs[7].transform.position + (-parallel * (ai.diameter) / 2);
				
				RaycastHit toRollBlackBallSide1 = new RaycastHit();
				RaycastHit toRollBlackBallSide2 = new RaycastHit();
				//if both rays hit the hole//
				
				
					//first check for obstacles towards ball
					if(Physics.Raycast(pocOne , dirToBlackBall , out toRollBlackBallSide1 , Mathf.Infinity) && toRollBlackBallSide1.collider.tag == "Hole" && 
						Physics.Raycast(pocTwo , dirToBlackBall , out toRollBlackBallSide2 , Mathf.Infinity) && toRollBlackBallSide2.collider.tag == "Hole")
					{
						//recalculate direction towards the object pocketed
						dirToBlackBall = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
						ai.AIEmpty.position = allballs[15].transform.position;
					
						parallel = Vector3.Cross(ai.AIEmpty.up , dirToBlackBall).normalized;
						pocOne = allballs[15].transform.position + (parallel * ai.diameter/2);
						pocTwo = allballs[15].transform.position + (-parallel * ai.diameter/2);
						// Ball 15's edge rays toward that contact point must hit nothing within
						// hip minus half a diameter, so no ball blocks the approach. For example,
						// accepting pocket index 2 sets TargetHoleNameAI to "Hole3".
						if( !Physics.Raycast( pocOne, dirToBlackBall, out toRollBlackBallSide1,hip-ai.diameter/2) &&
						    !Physics.Raycast( pocTwo,dirToBlackBall,  out toRollBlackBallSide2,hip-ai.diameter/2) )
						{
							mindist = dist[0, i];
							minHole = i;
							lineRayOnBall = true;
							TargetHoleNameAI = "Hole" + (minHole+1);
						}

					}
					else if( !lineRayOnBall)
					{
						// Here only one edge of ball 7 reaches the pocket and the other reaches a
						// board. The approach rays are pulled in by ai.accuracy on each side
						// before the clearance test, and a pass sets anyHolePocketabel and
						// selectedObject "8".
						if(Physics.Raycast(pocOne , dirToBlackBall ,  out toRollBlackBallSide1 ,Mathf.Infinity) && toRollBlackBallSide1.collider.tag == "Hole" && 
						   Physics.Raycast(pocTwo , dirToBlackBall ,  out toRollBlackBallSide2,Mathf.Infinity) && toRollBlackBallSide2.collider.tag == "board" ||
						   Physics.Raycast(pocOne , dirToBlackBall ,  out toRollBlackBallSide1 ,Mathf.Infinity) && toRollBlackBallSide1.collider.tag == "board" && 
						   Physics.Raycast(pocTwo , dirToBlackBall ,  out toRollBlackBallSide2 ,Mathf.Infinity) && toRollBlackBallSide2.collider.tag == "Hole")
						{
							dirToBlackBall = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
							ai.AIEmpty.position = allballs[15].transform.position;
							
							parallel = Vector3.Cross(ai.AIEmpty.up , dirToBlackBall).normalized;
							pocOne = allballs[15].transform.position + (parallel * (ai.diameter/2-ai.accuracy));
							pocTwo = allballs[15].transform.position + (-parallel * (ai.diameter/2-ai.accuracy));
							
							if( !Physics.Raycast( pocOne,dirToBlackBall,out toRollBlackBallSide1,hip-ai.diameter/2) &&
							   !Physics.Raycast( pocTwo,dirToBlackBall,out toRollBlackBallSide2,hip-ai.diameter/2))
							{
								mindist = dist[0, i];
								minHole = i;
								anyHolePocketabel = true;
								TargetHoleNameAI = "Hole" + (minHole+1);
								ai.selectedObject = "8";
							}

						}
					}
					else if( !lineRayOnBall &&  !anyHolePocketabel) //Smart shots
					{
						if(Physics.Raycast(allballs[15].transform.position , -dirToBlackBall , out toRollBlackBallSide1,Mathf.Infinity ) && 
						   toRollBlackBallSide1.collider.tag == "board")
						{
							Vector3 pointOfContact  = toRollBlackBallSide1.point + ((dirToBlackBall) * (ai.diameter /2)) ;	
							Vector3 ultimateNormal = (pointOfContact + toRollBlackBallSide1.normal * 1 - pointOfContact).normalized ;
							Vector3 WhiteToBoundary = (pointOfContact - allballs[15].transform.position).normalized;
							Vector3 CenterOfWhiteToBoundary = (dirToBlackBall).normalized;
							
							float angle =Vector3.Angle(WhiteToBoundary, ultimateNormal);
							float tangle =Vector3.Angle(CenterOfWhiteToBoundary, ultimateNormal);
							
							
							if( Mathf.Abs( angle-tangle) > 1)
								continue;
							
							
							
							ai.AIEmpty.position = allballs[15].transform.position ;
							parallel = Vector3.Cross( ai.AIEmpty.up , WhiteToBoundary ).normalized;
							pocOne = allballs[15].transform.position + ( parallel * ai.diameter/2 ) + ( parallel *  ai.accuracy);
							pocTwo = allballs[15].transform.position + ( -parallel * ai.diameter/2) + ( -parallel *  ai.accuracy);
							
							if( Physics.Raycast( pocOne , WhiteToBoundary ,out toRollBlackBallSide1 , Mathf.Infinity) &&
							   toRollBlackBallSide1.collider.tag == "board"  )
								
							{
								if( Physics.Raycast( pocOne , WhiteToBoundary ,out toRollBlackBallSide1 , Mathf.Infinity) && 
								   toRollBlackBallSide1.collider.tag == "board" )
								{
									pocOne = toRollBlackBallSide1.point;
									pocTwo = toRollBlackBallSide2.point;
									if( Physics.Raycast( pocOne  , CenterOfWhiteToBoundary , out toRollBlackBallSide1 ,Mathf.Infinity) )
									{
										if( toRollBlackBallSide1.collider.tag == "board" || toRollBlackBallSide1.collider.tag== "Hole")
										{
											if( Physics.Raycast( pocTwo,CenterOfWhiteToBoundary,out toRollBlackBallSide2,Mathf.Infinity))
											{
												if( toRollBlackBallSide2.collider.tag == "board" || toRollBlackBallSide2.collider.tag== "Hole")
												{
													ballToLinesCenter  =  WhiteToBoundary;
													minHole = i;
													boundaryShot = true;
													TargetHoleNameAI = "Hole" + (minHole+1);
													hip = toRollBlackBallSide2.distance + (pocTwo - allballs[15].transform.position).magnitude;
												}
											}
										}
									}
									

								}
								
							}
						}
						
						
					}
			}
		}
		
		if (lineRayOnBall || anyHolePocketabel)
		{
			// Takes a base force from SetSpeed and aims at the contact point, then divides the
			// force by the cosine of the cut angle so thinner cuts are hit harder. At a 60-degree
			// cut the cosine is 0.5 and the force doubles.
			if (!boundaryShot && minHole != -1) {
				Vector3 dirToBlackBall = (ai.Holes [minHole].position - allballs[7].transform.position).normalized;
				Vector3 dirToPocketBlackBall = allballs[7].transform.position +( -dirToBlackBall * ai.diameter);
				ai.stickdir = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
				ai.force = (int)ai.SetSpeed(ai.Holes[minHole].position, allballs[7].transform.position, ai.stickdir, 2);
				
				
				//Correct Direction
				
				Vector3 dirHole = (allballs[7].transform.position  -ai.Holes [minHole].position).normalized;
				Vector3 wBallPocket = allballs[7].transform.position +( dirHole * ai.diameter);
				Vector3 dirPlaceBallPocket = (wBallPocket - allballs[15].transform.position).normalized;
				
				// This is the cut angle between ball 15's path to the contact point and ball 7's
				// path to the pocket, converted to radians for Mathf.Cos.
				float thetta1CorrectDirection = Vector3.Angle(dirPlaceBallPocket,-dirHole)* Mathf.Deg2Rad;
				ai.force = (int)ai.SetSpeed(wBallPocket , allballs[15].transform.position ,ai.stickdir, ai.force / Mathf.Cos(thetta1CorrectDirection));
				
				ai.holeSelected = ai.Holes [minHole];
				ai.selectedObject = "8";
				ai.SetStickDirection(ai.stickdir);
				
			}
		}
		else if (boundaryShot && minHole != -1) {
			// A rail shot uses a fixed force of 40 along the stored direction toward the rail.
			ai.stickdir = ballToLinesCenter;
			ai.force = 40; 
			ai.SetStickDirection(ai.stickdir);
		} 
		else if (!boundaryShot && minHole ==-1)
		{
			// Integer Random.Range excludes its upper bound, so this returns 1 to 4. These map to
			// pocket indices 0, 1, 3 and 4 (Hole1, Hole2, Hole4, Hole5), so indices 2 and 5 are
			// never picked here.
			minHole = Random.Range(1,5);
			if(minHole == 1)
			{
				TargetHoleNameAI = "Hole1";
				minHole = 0;
			}
			else if(minHole==2)
			{
				TargetHoleNameAI = "Hole2";
				minHole = 1;
			}
			else if(minHole==3)
			{
				TargetHoleNameAI = "Hole4";
				minHole = 3;
			}
			else if(minHole==4 || minHole==5)
			{
				TargetHoleNameAI = "Hole5";
				minHole = 4;
			}
		}
		
		// The second attempt uses only the random pocket and repeats the cut-angle limit and
		// clearance tests. Its partial-line branch accepts only pockets named Hole1, Hole2, Hole4
		// or Hole5.
		if( !lineRayOnBall && !anyHolePocketabel && !boundaryShot && minHole !=-1  )
		{
			mindist = 91;
			bool lineRayOnBall2 = false;
			bool anyHolePocketable = false;
			Vector3 ballToLinesCenter1  = new Vector3();
			
			float hip = (allballs[7].transform.position - allballs[15].transform.position).magnitude;
			
			float Ahip = Mathf.Asin(ai.diameter /hip );
			
			maxangle = 90 - Ahip * 57.29578f ; 
			
			if (Vector3.Angle ((ai.Holes [minHole].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized) <= maxangle)
			{
				mindist = Vector3.Angle ((ai.Holes [minHole].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized);
				if (mindist < maxangle) {
					
					Vector3 dirToBlackBall = (ai.Holes [minHole].position - allballs[7].transform.position).normalized;
					Vector3 dirToPocketBlackBall = allballs[7].transform.position +( -dirToBlackBall * ai.diameter);
					
					ai.AIEmpty.position = allballs[7].transform.position;
					Vector3 parallel = Vector3.Cross(ai.AIEmpty.up, dirToBlackBall).normalized;
					//Extreme parallel rays
					Vector3 pocOne = allballs[7].transform.position + (parallel * (ai.diameter) / 2);
					Vector3 pocTwo = allballs[7].transform.position + (-parallel * (ai.diameter) / 2);
					
					RaycastHit toRollBlackBallSide1 = new RaycastHit();
					RaycastHit toRollBlackBallSide2 = new RaycastHit();
					//if both rays hit the hole//
					
					
					//first check for obstacles towards ball
					if(Physics.Raycast(pocOne , dirToBlackBall , out toRollBlackBallSide1 , Mathf.Infinity) && toRollBlackBallSide1.collider.tag == "Hole" && 
					   Physics.Raycast(pocTwo , dirToBlackBall , out toRollBlackBallSide2 , Mathf.Infinity) && toRollBlackBallSide2.collider.tag == "Hole")
					{
						dirToBlackBall = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
						ai.AIEmpty.position = allballs[15].transform.position;
						
						parallel = Vector3.Cross(ai.AIEmpty.up , dirToBlackBall).normalized;
						pocOne = allballs[15].transform.position + (parallel * ai.diameter/2);
						pocTwo = allballs[15].transform.position + (-parallel * ai.diameter/2);
						if( !Physics.Raycast( pocOne, dirToBlackBall, out toRollBlackBallSide1,hip-ai.diameter/2) &&
						    !Physics.Raycast( pocTwo,dirToBlackBall,  out toRollBlackBallSide2,hip-ai.diameter/2) )
						{
							mindist = 	Vector3.Angle ((ai.Holes [minHole].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized);
							lineRayOnBall2 = true;
						}
						
					}
					else if( !lineRayOnBall2)
					{
						if(Physics.Raycast(pocOne , dirToBlackBall , out toRollBlackBallSide1, Mathf.Infinity) &&  (toRollBlackBallSide1.collider.name == "Hole1" || toRollBlackBallSide1.collider.name ==  "Hole2" || toRollBlackBallSide1.collider.name == "Hole4" || toRollBlackBallSide1.collider.name == "Hole5") &&
						   Physics.Raycast(pocTwo , dirToBlackBall , out toRollBlackBallSide2 , Mathf.Infinity) && toRollBlackBallSide2.collider.tag == "board" ||
						   Physics.Raycast(pocOne , dirToBlackBall , out toRollBlackBallSide1 , Mathf.Infinity) && toRollBlackBallSide1.collider.tag == "board" && 
						   Physics.Raycast(pocTwo , dirToBlackBall , out toRollBlackBallSide2 , Mathf.Infinity) && (toRollBlackBallSide2.collider.name == "Hole1" || toRollBlackBallSide2.collider.name ==  "Hole2" || toRollBlackBallSide2.collider.name == "Hole4" || toRollBlackBallSide2.collider.name == "Hole5"))
						{
							dirToBlackBall = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
							ai.AIEmpty.position = allballs[15].transform.position;
							
							parallel = Vector3.Cross(ai.AIEmpty.up , dirToBlackBall).normalized;
							pocOne = allballs[15].transform.position + (parallel * (ai.diameter/2-ai.accuracy));
							pocTwo = allballs[15].transform.position + (-parallel * (ai.diameter/2-ai.accuracy));
							
							if( !Physics.Raycast( pocOne,dirToBlackBall,out toRollBlackBallSide1,hip-ai.diameter/2) &&
							    !Physics.Raycast( pocTwo,dirToBlackBall,out toRollBlackBallSide2,hip-ai.diameter/2))
							{
								mindist = Vector3.Angle ((ai.Holes [minHole].position - allballs[7].transform.position).normalized, (allballs[7].transform.position - allballs[15].transform.position).normalized);
								lineRayOnBall2 = true;
							}
							
						}
					}
					else if( !lineRayOnBall2 &&  !anyHolePocketable) //Smart shots
					{
						if(Physics.Raycast(allballs[15].transform.position , -dirToBlackBall , out toRollBlackBallSide1,Mathf.Infinity ) && 
						   toRollBlackBallSide1.collider.tag == "board")
						{
							Vector3 pointOfContact  = toRollBlackBallSide1.point + ((dirToBlackBall) * (ai.diameter /2)) ;	
							Vector3 ultimateNormal = (pointOfContact + toRollBlackBallSide1.normal * 1 - pointOfContact).normalized ;
							Vector3 WhiteToBoundary = (pointOfContact - allballs[15].transform.position).normalized;
							Vector3 CenterOfWhiteToBoundary = (dirToBlackBall).normalized;
							
							float angle =Vector3.Angle(WhiteToBoundary, ultimateNormal);
							float tangle =Vector3.Angle(CenterOfWhiteToBoundary, ultimateNormal);
							
							
							if( Mathf.Abs( angle-tangle) <= 1)
							{
								ai.AIEmpty.position = allballs[15].transform.position ;
								
								parallel = Vector3.Cross( ai.AIEmpty.up , WhiteToBoundary ).normalized;
								pocOne = allballs[15].transform.position + ( parallel * ai.diameter/2 ) + ( parallel *  ai.accuracy);
								pocTwo = allballs[15].transform.position + ( -parallel * ai.diameter/2) + ( -parallel *  ai.accuracy);
								
								if( Physics.Raycast( pocOne , WhiteToBoundary ,out toRollBlackBallSide1 , Mathf.Infinity) &&
								   toRollBlackBallSide1.collider.tag == "board" && 
								   Physics.Raycast( pocOne , WhiteToBoundary ,out toRollBlackBallSide1 , Mathf.Infinity) && 
								   toRollBlackBallSide1.collider.tag == "board" )
								{
									pocOne = toRollBlackBallSide1.point;
									pocTwo = toRollBlackBallSide2.point;
									if( Physics.Raycast( pocOne  , CenterOfWhiteToBoundary , out toRollBlackBallSide1 ,Mathf.Infinity) && 
									   (toRollBlackBallSide1.collider.tag == "board" || toRollBlackBallSide1.collider.tag== "Hole")
									   && Physics.Raycast( pocTwo,CenterOfWhiteToBoundary,out toRollBlackBallSide2,Mathf.Infinity) &&
									   (toRollBlackBallSide2.collider.tag == "board" || toRollBlackBallSide2.collider.tag== "Hole"))
									{
										ballToLinesCenter1  =  WhiteToBoundary;
										boundaryShot = true;
									}

								}
							}
						}
					}
				}
			}
			// A clear line repeats the contact-point aim, with base force from SetSpeed using 3
			// and the same cosine correction.
			if (lineRayOnBall2  || anyHolePocketable)
			{
				if (!boundaryShot) {
					Vector3 dirToBlackBall = (ai.Holes [minHole].position - allballs[7].transform.position).normalized;
					Vector3 dirToPocketBlackBall = allballs[7].transform.position +( -dirToBlackBall * ai.diameter);
					ai.stickdir = (dirToPocketBlackBall - allballs[15].transform.position).normalized;
					ai.force = (int)ai.SetSpeed(ai.Holes[minHole].position, allballs[7].transform.position, ai.stickdir, 3);
					
					
					//Correct Direction
					
					Vector3 dirHole = (allballs[7].transform.position  -ai.Holes [minHole].position).normalized;
					Vector3 wBallPocket = allballs[7].transform.position +( dirHole * ai.diameter);
					Vector3 dirPlaceBallPocket = (wBallPocket - allballs[15].transform.position).normalized;
					
					float thetta1CorrectDirection = Vector3.Angle(dirPlaceBallPocket,-dirHole)* Mathf.Deg2Rad;
					ai.force = (int)ai.SetSpeed(wBallPocket , allballs[15].transform.position ,ai.stickdir, ai.force / Mathf.Cos(thetta1CorrectDirection));
					ai.holeSelected = ai.Holes [minHole];
					ai.SetStickDirection(ai.stickdir);
				}
			}
			else if (boundaryShot) {
				// The fixed force of 40 is inside the clamp range, so the clamps below leave it
				// unchanged.
				ai.stickdir = ballToLinesCenter1;
				ai.force = 40; 
				if( ai.force >= 800 )
					ai.force = 800;
				else if( ai.force <= 0)
					ai.force = 600;
				ai.SetStickDirection(ai.stickdir);
			} else if ( !OnBoudryTouchShot(allballs[7].transform) ){
				ai.stickdir = (allballs[7].transform.position - allballs[15].transform.position).normalized;
				ai.force = (int)ai.SetSpeed(allballs[7].transform.position, allballs[15].transform.position,ai.stickdir, 3);
				if( ai.force > 800 )
					ai.force = 800;
				else if( ai.force <= 0)
					ai.force = 600;
				ai.SetStickDirection(ai.stickdir);
			} 
		}	
	}

	
	/// <summary>
	/// Player ball-in-hand, called every frame while an AI foul is pending. It freezes the object
	/// balls, moves ball 15 by one-finger drags and keeps it within fixed x and z limits. Once
	/// uiHandler.putBall is false it restores physics and gives the player the turn.
	/// </summary>
	public virtual void OnplayerScratch()
	{
		
		cam = GameObject.Find("topCamera").camera;
		cam.enabled = true;
		mainCam.enabled = false;
		// ChangePhysics makes ball 7 kinematic along with the others, so this reset runs only on
		// the first call of each ball-in-hand. ResetPhysics clears the state again.
		if( !allballs [7].rigidbody.isKinematic )
			ChangePhysics();
		
		float VerticleJoyStick=0,HoriJoyStick=0,sensitivity=0;
		float minXValue = -10.98077f,maxXValue = 5.145918f,minZValue = -16.70947f,maxZValue = 15.70917f;		
		
		int UserTouchCount=0;
		// The ball moves only while the mouse button is held and exactly one touch exists. Touch x
		// drives world z and touch y drives world x, at 0.1 per unit of touch delta.
		if( Input.GetMouseButton(0 ))
		{
			UserTouchCount = 1;
			if( Input.touchCount == UserTouchCount)
			{
				VerticleJoyStick = Input.GetTouch(0).deltaPosition.x;
				HoriJoyStick = Input.GetTouch(0).deltaPosition.y;
				sensitivity = 0.1f;
			}
			// Only the four sign combinations move the ball, so a delta of zero on either axis
			// leaves it in place. Example: deltas x = -5 and y = -10 translate the ball by (-1, 0,
			// 0.5).
			if( VerticleJoyStick < 0 &&  HoriJoyStick < 0)
				allballs[15].transform.Translate(-sensitivity*Mathf.Abs(HoriJoyStick),0,sensitivity*Mathf.Abs(VerticleJoyStick),Space.World);
			else  if(VerticleJoyStick > 0 &&  HoriJoyStick > 0)
				allballs[15].transform.Translate(sensitivity*Mathf.Abs(HoriJoyStick),0,-sensitivity*Mathf.Abs(VerticleJoyStick),Space.World);
			else if(VerticleJoyStick > 0 &&  HoriJoyStick < 0)
				allballs[15].transform.Translate(-sensitivity*Mathf.Abs(HoriJoyStick),0,-sensitivity*Mathf.Abs(VerticleJoyStick),Space.World);
			else if(VerticleJoyStick < 0 &&  HoriJoyStick > 0)
				allballs[15].transform.Translate(sensitivity*Mathf.Abs(HoriJoyStick),0,sensitivity*Mathf.Abs(VerticleJoyStick),Space.World);			
		}
		
		// After each drag, the four clamps keep ball 15's x between -10.98077 and 5.145918 and its
		// z between -16.70947 and 15.70917.
		if (allballs[15].transform.position.x < minXValue) {
			float minValue = minXValue;
			Vector3 temp = allballs[15].transform.position;
			temp.x = minValue;
			allballs[15].transform.position = temp;
			
		}
		if (allballs[15].transform.position.x > maxXValue) {
			float maxValue = maxXValue;
			Vector3 temp = allballs[15].transform.position;
			temp.x = maxValue;
			allballs[15].transform.position = temp;
		}
		
		if (allballs[15].transform.position.z < minZValue) {
			float minValue = minZValue;
			Vector3 temp = allballs[15].transform.position;
			temp.z = minValue;
			allballs[15].transform.position = temp ; 
		}
		if (allballs[15].transform.position.z > maxZValue) {
			float maxValue = maxZValue;
			Vector3 temp = allballs[15].transform.position;
			temp.z = maxValue;
			allballs[15].transform.position = temp ; 
		}	
		
		// When putBall is false the placement is treated as finished. Physics is restored, the
		// player's scripts are enabled and the AI's disabled, and AIFoul is cleared, which stops
		// Update calling this method.
		if( !uiHandler.putBall)
		{
			anyBallTouched = false;
			ResetPhysics();
			gamePlay.enabled = true;
			usercontrol.enabled = true;
			aistick.enabled = false;
			ai.enabled = false;
			playerChance = true;
			playerChance = true;
			aiChance = false;
			Ball_FixPos.AIFoul =false;
			if( usercontrol.activateTopCamera )
			{
				cam.enabled = true;
				mainCam.enabled = false; 
			}
			else
			{
				cam.enabled = false;
				mainCam.enabled = true; 
			}
		}
	}
	
	
	/// <summary>
	/// Makes object balls 0–14 kinematic and turns ball 15 into a dynamic body with frozen
	/// rotation, at rest at a fixed start position.
	/// </summary>
	public virtual void ChangePhysics()
	{
		for (int i =0 ; i < 15 ;i++)
		{
			allballs[i].rigidbody.isKinematic = true;
		}
		allballs [15].rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		allballs [15].rigidbody.isKinematic = false;
		allballs [15].rigidbody.velocity = Vector3.zero;
		allballs [15].transform.position = new Vector3(-3,-0.49f, -10.81f);
	}
	
	/// <summary>
	/// Undoes ChangePhysics by making balls 0–14 dynamic again and lifting ball 15's rotation
	/// freeze. Ball 15 stays where the player left it.
	/// </summary>
	public virtual void ResetPhysics()
	{
		for (int i =0 ; i < 15 ;i++)
		{
			allballs[i].rigidbody.isKinematic = false;
		}		
		allballs [15].rigidbody.constraints = RigidbodyConstraints.None;
	}
	
	/// <summary>
	/// Stops input for the side whose turn it is. Once groups exist it also retires that side's
	/// group panel. The player owns index 0 when its tag is "ball", so SolidBall(Clone) is removed
	/// for them, otherwise StrepBall(Clone).
	/// </summary>
	public virtual void PuaseGame()
	{
		if( playerChance)
		{
			gamePlay.enabled = false;
			usercontrol.enabled = false;
		}
		else
		{
			aistick.enabled = false;
			ai.enabled = false;
		}
		if( playerChance && groupAsigned )
		{
			if( allballs[0].tag == "ball")	
				RemoveBallPanel("SolidBall(Clone)");
			else 
				RemoveBallPanel("StrepBall(Clone)");
		}
		else if( aiChance &&  groupAsigned)
		{
			if( allballs[0].tag == "AIBall")	
				RemoveBallPanel("SolidBall(Clone)");
			else 
				RemoveBallPanel("StrepBall(Clone)");
		
		}
	}
	
	
	/// <summary>
	/// Re-enables the side whose turn it is. The player's UserControl stays off while ball
	/// placement or an AI foul is pending. It then spawns the unpause panel and the group panel.
	/// </summary>
	public virtual void ResumeGame()
	{
		if( playerChance)
		{
			gamePlay.enabled = true;
			if( !gamePlay.ballplacement && !Ball_FixPos.AIFoul )
			usercontrol.enabled = true;
		}
		else
		{
			aistick.enabled = true;
			ai.enabled = true;
		}
		pause = false;
		loadedPanel = Instantiate(unpausePanel,Vector3.zero,Quaternion.identity) as GameObject;
		LoadBallPanel();
	}
	
	public virtual void ConfirmToGamePlayScript( )
	{
		gamePlay.positionfixed = true;
	}
	
	/// <summary>
	/// The new panel replaces the loadedPanel reference. The group panel is added only when no AI
	/// foul is pending.
	/// </summary>
	public virtual void LoadUnpausePanel()
	{
		loadedPanel = Instantiate(unpausePanel,Vector3.zero,Quaternion.identity) as GameObject;
		if( !Ball_FixPos.AIFoul )
			LoadBallPanel();
	}
	
	/// <summary>
	/// Retires panels through UnPauseItems instead of destroying them: it calls ChangeDestRect,
	/// sets toRemove, and records the current time in whole seconds. It then retires the current
	/// side's group panel the same way.
	/// </summary>
	public virtual void RemoveUnpausePanel()
	{
		if( loadedPanel != null)
		{
			UnPauseItems unPause = loadedPanel.GetComponent("UnPauseItems") as UnPauseItems; 
				unPause.ChangeDestRect();
			unPause.toRemove = true;
			unPause.eventTime = (int)Time.time;
			if( playerChance && groupAsigned )
			{
				if( allballs[0].tag == "ball")	
					RemoveBallPanel("SolidBall(Clone)");
				else 
					RemoveBallPanel("StrepBall(Clone)");
			}
			else if( aiChance &&  groupAsigned)
			{
				if( allballs[0].tag == "AIBall")	
					RemoveBallPanel("SolidBall(Clone)");
				else 
					RemoveBallPanel("StrepBall(Clone)");
			}
		}
	}
	
	/// <summary>
	/// Shows the group panel for the side about to play, only after groups are assigned and while
	/// that side has fewer than 7 points. On the AI side the message names the other group, so an
	/// AI on solids spawns youAreStrep. The shared flag limits messages to one per game.
	/// </summary>
	public virtual void LoadBallPanel()
	{
		if( playerChance && groupAsigned && playerpoints < 7)
		{
			if( allballs[0].tag == "ball")	
			{
					Instantiate(solidBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreSolid,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
			else
			{
					Instantiate(strepBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreStrep,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
		}
		else if( aiChance &&  groupAsigned && AIpoints<7)
		{
			if( allballs[0].tag == "AIBall")	
			{
				Instantiate(solidBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreStrep,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
			else 
			{
				Instantiate(strepBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreSolid,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
		}
		
		
	}
	
	/// <summary>
	/// Shows the player's group panel once the break is over. It does not check groupAsigned and
	/// goes only by allballs[0]'s tag, where "ball" means solids.
	/// </summary>
	public virtual void OnConfirmLoadBallPanel()
	{
		if( !breakshot )
		{
			if( allballs[0].tag == "ball")	
			{
					Instantiate(solidBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreSolid,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
			else
			{
					Instantiate(strepBall,Vector3.zero,Quaternion.identity);
				if( !isballMessageLoaded)
					Instantiate(youAreStrep,Vector3.zero,Quaternion.identity);
				isballMessageLoaded = true;
			}
		}
	}
	
	/// <summary>
	/// Marks the named panel and every object tagged BallPanel for removal. A missing named panel
	/// is skipped, but each tagged object must carry UnPauseItems.
	/// </summary>
	public virtual void RemoveBallPanel(string panelName)
	{
		GameObject panel = GameObject.Find(panelName);
		if( panel != null)
		{
			UnPauseItems unPause = panel.GetComponent("UnPauseItems") as UnPauseItems; 
			unPause.ChangeDestRect();
			unPause.toRemove = true;
			unPause.eventTime = (int)Time.time;
		}
		GameObject[] ballPanel = GameObject.FindGameObjectsWithTag("BallPanel");
		foreach( GameObject item in ballPanel)
		{
			UnPauseItems unPause1 = item.GetComponent("UnPauseItems") as UnPauseItems; 
			unPause1.ChangeDestRect();
			unPause1.toRemove = true;
			unPause1.eventTime = (int)Time.time;
		}
	}
	
	/// <summary>
	/// Unlocks an achievement once, using the PlayerPrefs key "ach" plus the index, for example
	/// "ach3". While that key is 0, the achievement is sent with value 100, its prefab from
	/// achievment[name] is shown, and the key is set to 1 so later calls do nothing.
	/// </summary>
	public virtual void AcheivementDispaly( int name )
	{
		if( PlayerPrefs.GetInt("ach"+name ) == 0)
		{
			Bonjour.SendAcheivment(name,100);
			Instantiate(achievment[name],Vector3.zero,Quaternion.identity);
			PlayerPrefs.SetInt("ach"+name, 1);	
		}
	}
	
	/// <summary>
	/// Maps a pocketed ball number to the player's group: 1–7 gives the player indices 0–6 and 9–15
	/// gives 8–14. A value of 8, or any other, leaves the groups open.
	/// </summary>
	public virtual void DivideGroup( int ballPotted)
	{
		if (ballPotted >= 1 && ballPotted <= 7) {
			PlayerBalls1To7();
		} else if( ballPotted >=9 && ballPotted <=15 )
		{
			PlayerBalls9To15();
		}
	}
	
	/// <summary>
	/// Assigns groups from nonBreakBallPotted to whichever side is shooting and flags that side as
	/// having pocketed its own ball, so Update keeps it at the table. A value of 0 does nothing.
	/// numberingDone is set for any other value, including 8, which assigns no group.
	/// </summary>
	public virtual void DivideGroupNonBreak()
	{
		if(nonBreakBallPotted!=0)
		{
			if (playerChance && nonBreakBallPotted >= 1 && nonBreakBallPotted <= 7)
			{
				PlayerBalls1To7();
				playerBallCl =true;
			}
			else if(playerChance &&  nonBreakBallPotted >=9 && nonBreakBallPotted <=15 )
			{
				PlayerBalls9To15();
				playerBallCl =true;
			}
			else if(aiChance && nonBreakBallPotted >= 1 && nonBreakBallPotted <= 7)
			{
				AIBalls1To7();
				aiBallCl =true;
				
			}
			else if(aiChance &&  nonBreakBallPotted >= 9 && nonBreakBallPotted <= 15)
			{
				AIBalls9To15();
				aiBallCl =true;	
			}
			numberingDone = true;
		}		
	}
	
	#region Kick Shots
	/// <summary>
	/// Tries a rail shot along each of the four world axes in turn. It stops at the first
	/// CheckRaycast that succeeds, which has already set the AI's aim.
	/// </summary>
	public virtual bool OnBoudryTouchShot( Transform ballToCheck)
	{
		return( CheckRaycast( ballToCheck , new Vector3(1,0,0) )  ||
		   CheckRaycast( ballToCheck , new Vector3(-1,0,0))  ||
		   CheckRaycast( ballToCheck , new Vector3(0,0,1) )  ||
		   CheckRaycast( ballToCheck , new Vector3(0,0,-1))  );

	}
	
	/// <summary>
	/// Looks for a shot where the ball sits against a rail in globalVector's direction and rolls
	/// along it into a pocket, with ball 15 reaching the contact point unobstructed.
	/// </summary>
	public virtual bool CheckRaycast( Transform ballToCheck,Vector3 globalVector)
	{
		RaycastHit hitInfo = new RaycastHit();
		Vector3 dir;
		Vector3 wBallPocket;
		int i;
		Vector3 parallel = new Vector3();
		Transform aget = null; 
		// The four cross products yield only two directions along the rail: passes 1 and 3 give
		// Cross(up, g), and passes 2 and 4 give the opposite. For g = (1,0,0) these are (0,0,-1)
		// and (0,0,1).
		for(i=1;i <= 4;i++)
		{
			if( i == 1)
				 parallel = Vector3.Cross(Vector3.up,globalVector).normalized;
			else if( i == 2)
				 parallel = Vector3.Cross(globalVector,Vector3.up).normalized;
			else if( i == 3)
				 parallel = Vector3.Cross(-globalVector,Vector3.up).normalized;
			else
				 parallel = Vector3.Cross(-Vector3.up,globalVector).normalized;
				
			// The ball counts as touching the rail when a ray along globalVector hits a board
			// within half a diameter plus 0.1.
			if( Physics.Raycast(ballToCheck.position,globalVector,out hitInfo,ai.diameter /2 +0.1f) && hitInfo.collider.tag == "board")
			{
				Debug.DrawLine ( ballToCheck.position ,  hitInfo.point , Color.green );
				
				// wBallPocket lies one diameter behind the ball along the rail, where ball 15 must
				// touch it. If the angle to the roll direction is above 90 degrees, ball 15 is on
				// the far side and this direction is skipped.
				wBallPocket = ballToCheck.position + -parallel * ai.diameter;
				Debug.DrawLine (  ballToCheck.position ,  wBallPocket  , Color.red );
				
				Vector3 dirPlaceBallPocket = (wBallPocket - allballs[15].transform.position).normalized;
				
				if( Vector3.Angle(dirPlaceBallPocket , parallel) > 90 )
					continue;
				
				// Both the centre ray and a ray starting half a diameter away from the rail must
				// reach a Hole. The second hit becomes the target pocket.
				if( Physics.Raycast( ballToCheck.position,parallel,out hitInfo,Mathf.Infinity) && hitInfo.collider.tag =="Hole")
				{
					dir = ballToCheck.position + (-globalVector * ai.diameter/2);
					if( Physics.Raycast(dir , parallel , out hitInfo , Mathf.Infinity) && hitInfo.collider.tag =="Hole")
					{
						aget= hitInfo.collider.transform;
						Vector3 dirHole = (wBallPocket - allballs[15].transform.position).normalized;
						Vector3 parallel1 = Vector3.Cross(dirHole,Vector3.up);
						dir = allballs[15].transform.position + (parallel1 * ai.diameter/2);
						// Edge rays from ball 15 toward the contact point may end only at a board
						// or at the target ball, matched by name, so no other ball is in the way.
						if( Physics.Raycast( dir,dirHole,out hitInfo,Mathf.Infinity ) &&
							(hitInfo.collider.tag == "board" ||
						    hitInfo.collider.name == ballToCheck.transform.name) )
						{
							Debug.DrawLine(dir , hitInfo.point , Color.green );
							dir = allballs[15].transform.position + (-parallel1 * ai.diameter/2);
							if( Physics.Raycast( dir,dirHole,out hitInfo,Mathf.Infinity ) &&
								(hitInfo.collider.tag == "board" ||
							    hitInfo.collider.name == ballToCheck.transform.name) )
							{
								Debug.DrawLine(dir , hitInfo.point , Color.yellow );
								ai.stickdir = dirHole;
						
								// Force is built in two stages: SetSpeed from the pocket to the
								// ball with 1, then from the contact point to ball 15 starting
								// from that result.
								ai.force =(int) ai.SetSpeed(aget.position,ballToCheck.position,ai.stickdir,1);
								ai.force =(int) ai.SetSpeed(wBallPocket , allballs[15].transform.position ,ai.stickdir, ai.force);
								ai.SetStickDirection(ai.stickdir);
								ai.holeSelected = aget ;
								ai.selectedObject = ballToCheck.transform.name;
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}
	#endregion
}
