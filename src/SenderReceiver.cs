/*
 * Keeps two devices' pool tables in step through Bonjour calls, all carrying the network value
 * read in Start. Each frame Update checks for a winner and mirrors the remote pause state. Outside
 * a scratch it streams the aiming stick pose and applies an incoming shot; during a scratch one
 * side drags balls[15] while the other copies its x and z. After a shot SendTransform packs all 16
 * balls' pose, settles groups, break fouls and scratch, and sends them; ReceiveTransform reads
 * that state back from PlayerPrefs and hands over the turn. Turn and group flags are shared with
 * MultiPlayerControl.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
//Script To communicated with other players device in a multiplayer or internet enabled game
[System.Serializable]
public class SenderReceiver : MonoBehaviour {
	//To send all the balls transforms
	public GameObject[] balls;
	public Rigidbody cueBall;
	/// <summary>
	/// Send buffer for SendTransform: 16 balls times 6 floats (position x, y, z, then Euler x, y,
	/// z) = 96, with ball i at index 6*i.
	/// </summary>
	private float[] transforms;
	/// <summary>
	/// Set once ReceiveVelocity applies the remote shot; while set, the stick pose is no longer
	/// read and Update waits for every ball to stop before calling ReceiveTransform.
	/// </summary>
	private bool forceapplied;
	//To control the frequency of data sent by the device
	public bool sendStickData;
	public bool stopped;
	public GameObject gameplay;
	public gameplay gamePlay;
	public UserControl usecontrol;
	public Camera mainCamera;
	public Camera topCamera;
	//Other players Cue stick
	private Transform otherPlayerStick;
	//Controller cue stick
	public Transform myStick;
	public MultiPlayerControl multiPlayerControl;
	//Scratch versions
	public bool scratch;
	/// <summary>
	/// Rectangle on the x/z plane that Scratch clamps balls[15] into; Update raises the z maximum
	/// to 15.70917 on non-break shots.
	/// </summary>
	private float scratchMinimumX;
	private float scratchMaximumX;
	private float scratchMinimumZ;
	private float scratchMaximumZ;
	/// <summary>
	/// World units moved per pixel of touch drag in Scratch.
	/// </summary>
	private float speed;
	/// <summary>
	/// True on the side that places balls[15] during a scratch; Start sets it for Player 1, and
	/// SendTransform and ReceiveTransform reassign it.
	/// </summary>
	public bool scratchSender;
	//Score over multiple players
	public int myScore;
	public int otherPlayerScore;
	//Total collision between the balls
	public int collisionTimes;
	//Flag to send the winner/looser
	public bool iWon;
	public bool otherPlayerWon;
	/// <summary>
	/// Slot 2 of the scratch data as read by the placing side's opponent: 2 is a live position, 3
	/// the final one.
	/// </summary>
	public float mode;
	private int network;
	/// <summary>
	/// A mode-3 placement is taken only after at least one mode-2 update has been read.
	/// </summary>
	private bool tworeceived;
	//Complete Winner Screen Objects
	public GameObject youWon;
	public GameObject youLost;
	public int boundryCollisions;
	private bool winnerLoadDone;
	public int onBreakBallsPotted;
	public int onBreakBallName;
	public int nonBreakBallPotted;
	//Flags for physics & ball tag
	public bool trueballCollision;
	public bool anyBallCollision;
	public GameObject solidBalls;
	public GameObject stripBalls;
	public AudioSource audiosource;
	public SinglePlayerUIHandler uiHandler;
	//x Velocity Array
	public float[] xSVL;
	//z Velocity Array
	public float[] zSVl;
	//x Velocity received
	private float[] xRVL;
	//z Velocity received
	private float[] zRVL;
	
	/// <summary>
	/// Public fields here are serialized, so values set in the inspector replace these defaults;
	/// the private ones keep them.
	/// </summary>
	public SenderReceiver() {
		transforms = new float[96];
		sendStickData = true;
		stopped = true;
		scratch = true;
		scratchMinimumX = -10.98077f;
		scratchMaximumX = 5.145918f;
		scratchMinimumZ = -16.70947f;
		scratchMaximumZ = -9.271723f;
		speed = 0.05f;
		xSVL = new float[16];
		zSVl = new float[16];
		xRVL = new float[16];
		zRVL = new float[16];
	}
	
	public virtual void Start () {
		audiosource.volume = PlayerPrefs.GetFloat("MusicVolume");
		network = PlayerPrefs.GetInt("Network");
		if((PlayerPrefs.GetInt("Player") == 1)) {
			scratchSender = true;
		}
		// Needs a scene object named P2Stick; its transform shows the opponent's stick.
		otherPlayerStick = (GameObject.Find("P2Stick")).transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Opponent's turn with a stored winner: show the result once and move the opponent's stick
		// far away to (100, 100, 100).
		if((!(winnerLoadDone) && multiPlayerControl.otherPlayerChance && (PlayerPrefs.GetInt("winner") != 0))) {
			winnerLoadDone = true;
			this.ShowWinner_Looser();
			otherPlayerStick.position = new Vector3(100, 100, 100);
		}
		// On my turn, once balls[7] is inactive and every ball has stopped, the game ends; the
		// code stored locally is the opposite of the one sent, because ShowWinner_Looser reads 2
		// as a win and 1 as a loss.
		if(((multiPlayerControl.myChance && !(balls[7].active)) && this.CheckVelocity())) {
			winnerLoadDone = true;
			if(iWon) {
				Bonjour.SendWinner(1, network);
				PlayerPrefs.SetInt("winner", 2);
				this.ShowWinner_Looser();
			}
			else {
				Bonjour.SendWinner(2, network);
				PlayerPrefs.SetInt("winner", 1);
				this.ShowWinner_Looser();
			}
			multiPlayerControl.DisableMyScripts();
		}
		// Remote state 1 pauses: the pause panel loads and, on my turn, the gameplay object and
		// its control scripts are turned off.
		if((!(multiPlayerControl.paused) && (Bonjour.ReceiveGameState(network) == 1))) {
			multiPlayerControl.paused = true;
			multiPlayerControl.LoadPauseForReceiver();
			if(multiPlayerControl.myChance) {
				multiPlayerControl.gameplay.active = false;
				multiPlayerControl.gamePlay.enabled = false;
				multiPlayerControl.usercontrol.enabled = false;
			}
		}
		// Remote state 0 resumes; only the player whose turn it is calls UnPauseGame.
		if((multiPlayerControl.paused && (Bonjour.ReceiveGameState(network) == 0))) {
			multiPlayerControl.paused = false;
			multiPlayerControl.UnLoadPauseForReceiver();
			if(multiPlayerControl.myChance) {
				multiPlayerControl.UnPauseGame();
			}
		}
		if(!(multiPlayerControl.paused)) {
			if(!(scratch)) {
				if(usecontrol.enabled && sendStickData) {
					this.SendStickTransform();
				}
				else if(!(usecontrol.enabled) && !(forceapplied)) {
					this.ReceiveStickTransform();
				}
				// A nonzero magnitude in PlayerPrefs marks an incoming shot; ReceiveVelocity
				// zeroes it, so the shot is applied once. After that, with every ball still and
				// mode 1, ReceiveTransform takes the final table state.
				if(!(forceapplied) && (PlayerPrefs.GetFloat("magnitude") != 0)) {
					this.ReceiveVelocity();
				}
				else if((forceapplied && this.CheckVelocity()) && (PlayerPrefs.GetFloat("mode") == 1.0f)) {
					forceapplied = false;
					this.ReceiveTransform();
				}
			}
			else {
				// Placement starts only after every ball has stopped; balls[6] not yet kinematic
				// shows that ChangePhysics has not run for this scratch.
				if(this.CheckVelocity()) {
					if(!(balls[6].rigidbody.isKinematic)) {
						this.ChangePhysics();
					}
					if(!(multiPlayerControl.breakShot)) {
						scratchMaximumZ = 15.70917f;
					}
					if(scratchSender) {
						this.Scratch();
					}
					else {
						// The final placement resumes normal play, and ChangePhysics, run with
						// scratch now false, makes the balls dynamic again.
						mode = Bonjour.GetScratch(2, network);
						if((mode == 2.0f)) {
							this.ReceiveScratch();
							tworeceived = true;
						}
						else if(((mode == 3.0f) && tworeceived)) {
							this.ReceiveScratch();
							tworeceived = false;
							scratch = false;
							mode = 0;
							multiPlayerControl.OnScratchSetScripts();
							scratch = false;
							this.ChangePhysics();
						}
					}
				}
			}
		}
		// With network 2 the shooter sends x/z velocities every frame once the stick stream stops,
		// and the other device copies them into its balls.
		if((network == 2)) {
			if(multiPlayerControl.myChance) {
				if(!(sendStickData)) {
					this.SendAllBallVelocity();
				}
			}
			else {
				this.ReceiveAllBallVelocity();
			}
		}
	}
	
	/// <summary>
	/// Moves balls[15] only on a diagonal single-finger drag: each quadrant maps |dy| to world x
	/// and |dx| to world z with its own signs. Example: delta (-4, -2) at speed 0.05 moves x by
	/// -0.1 and z by +0.2. A drag with a zero component matches no case.
	/// </summary>
	public virtual void Scratch () {
		if((Input.touchCount > 0)) {
			this.ChangePhysics();
			if((Input.GetTouch(0).deltaPosition.x < 0)) {
				if((Input.GetTouch(0).deltaPosition.y < 0)) {
					balls[15].transform.Translate((-speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.y)), 0, (speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.x)), Space.World);
				}
			}
			if((Input.GetTouch(0).deltaPosition.x > 0)) {
				if((Input.GetTouch(0).deltaPosition.y > 0)) {
					balls[15].transform.Translate((speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.y)), 0, (-speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.x)), Space.World);
				}
			}
			if((Input.GetTouch(0).deltaPosition.x > 0)) {
				if((Input.GetTouch(0).deltaPosition.y < 0)) {
					balls[15].transform.Translate((-speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.y)), 0, (-speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.x)), Space.World);
				}
			}
			if((Input.GetTouch(0).deltaPosition.x < 0)) {
				if((Input.GetTouch(0).deltaPosition.y > 0)) {
					balls[15].transform.Translate((speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.y)), 0, (speed * Mathf.Abs(Input.GetTouch(0).deltaPosition.x)), Space.World);
				}
			}
			// Clamps balls[15] back into the scratch rectangle; a value equal to a bound is set to
			// that same bound.
			Vector3 position;
			if(!((balls[15].transform.position.x > scratchMinimumX))) {
				position = balls[15].transform.position;
				position.x = scratchMinimumX;
				balls[15].transform.position = position;
			}
			if(!((balls[15].transform.position.x < scratchMaximumX))) {
				position = balls[15].transform.position;
				position.x = scratchMaximumX;
				balls[15].transform.position = position;
			}
			if(!((balls[15].transform.position.z > scratchMinimumZ))) {
				position = balls[15].transform.position;
				position.z = scratchMinimumZ;
				balls[15].transform.position = position;
			}
			if(!((balls[15].transform.position.z < scratchMaximumZ))) {
				position = balls[15].transform.position;
				position.z = scratchMaximumZ;
				balls[15].transform.position = position;
			}
		}
		// Sent every frame of placement, touch or not, so the other device keeps getting the
		// current spot.
		this.SendScratch();
	}
	
	/// <summary>
	/// Packet layout [x, z, mode]; mode 2 marks a ball still being moved, while OnGUI sends the
	/// same layout with 3 when placement ends.
	/// </summary>
	public virtual void SendScratch () {
		float[] transforms;
		transforms = new float[3];
		transforms[0] = balls[15].transform.position.x;
		transforms[1] = balls[15].transform.position.z;
		transforms[2] = 2;
		Bonjour.SendScratchData(transforms, network);
	}
	
	/// <summary>
	/// Reads slots 0 and 1 back as x and z; y keeps this device's value.
	/// </summary>
	public virtual void ReceiveScratch () {
		float value;
		Vector3 position;
		value = Bonjour.GetScratch(0, network);
		position = balls[15].transform.position;
		position.x = value;
		balls[15].transform.position = position;
		value = Bonjour.GetScratch(1, network);
		position = balls[15].transform.position;
		position.z = value;
		balls[15].transform.position = position;
	}
	
	/// <summary>
	/// Five floats: position x, y, z, then Euler x and y; Euler z is not sent, and
	/// ReceiveStickTransform reads the slots in this order.
	/// </summary>
	public virtual void SendStickTransform () {
		float[] transforms;
		transforms = new float[5];
		transforms[0] = myStick.position.x;
		transforms[1] = myStick.position.y;
		transforms[2] = myStick.position.z;
		transforms[3] = myStick.eulerAngles.x;
		transforms[4] = myStick.eulerAngles.y;
		Bonjour.SendStickData(transforms, network);
	}
	
	/// <summary>
	/// Each component is written back separately because position and eulerAngles return copies;
	/// the stick's Euler z keeps its local value.
	/// </summary>
	public virtual void ReceiveStickTransform () {
		float value;
		Vector3 vector;
		value = Bonjour.GetStickTransform(0, network);
		vector = otherPlayerStick.position;
		vector.x = value;
		otherPlayerStick.position = vector;
		value = Bonjour.GetStickTransform(1, network);
		vector = otherPlayerStick.position;
		vector.y = value;
		otherPlayerStick.position = vector;
		value = Bonjour.GetStickTransform(2, network);
		vector = otherPlayerStick.position;
		vector.z = value;
		otherPlayerStick.position = vector;
		value = Bonjour.GetStickTransform(3, network);
		vector = otherPlayerStick.eulerAngles;
		vector.x = value;
		otherPlayerStick.eulerAngles = vector;
		value = Bonjour.GetStickTransform(4, network);
		vector = otherPlayerStick.eulerAngles;
		vector.y = value;
		otherPlayerStick.eulerAngles = vector;
	}
	
	/// <summary>
	/// Clearing sendStickData stops the stick stream in Update and, under network 2, starts
	/// SendAllBallVelocity.
	/// </summary>
	public virtual void SendVelocityAngularVelocity (float[] vector) {
		Bonjour.SendVelocity(vector, network);
		sendStickData = false;
		multiPlayerControl.RemoveUnpausePanel();
	}
	
	/// <summary>
	/// Rebuilds the shot from PlayerPrefs: direction (vlx, vly, vlz) times magnitude as a force,
	/// and angx, angy, angz as angular velocity.
	/// </summary>
	public virtual void ReceiveVelocity () {
		cueBall.AddForce((new Vector3(PlayerPrefs.GetFloat("vlx"), PlayerPrefs.GetFloat("vly"), PlayerPrefs.GetFloat("vlz")) * PlayerPrefs.GetFloat("magnitude")));
		cueBall.angularVelocity = new Vector3(PlayerPrefs.GetFloat("angx"), PlayerPrefs.GetFloat("angy"), PlayerPrefs.GetFloat("angz"));
		PlayerPrefs.SetFloat("magnitude", 0);
		forceapplied = true;
		otherPlayerStick.position = new Vector3(100, 100, 100);
		multiPlayerControl.RemoveUnpausePanel();
	}
	
	public virtual void SendTransform () {
		int position;
		if((PlayerPrefs.GetInt("winner") == 0)) {
			// A shot that touched no ball is a scratch, and this side is not the one placing.
			if(!(anyBallCollision)) {
				scratch = true;
				scratchSender = false;
				anyBallCollision = false;
			}
			//All ball xyz Transformation along with angular displacement x, y, z is for 16 balls
			position = 0;
			// Ball i fills transforms[6i] to transforms[6i+5]; ball 15 ends at index 95, the last
			// slot.
			for(int i = 0; (i < 16); i++) {
				transforms[position] = balls[i].transform.position.x;
				position += 1;
				transforms[position] = balls[i].transform.position.y;
				position += 1;
				transforms[position] = balls[i].transform.position.z;
				position += 1;
				transforms[position] = balls[i].transform.eulerAngles.x;
				position += 1;
				transforms[position] = balls[i].transform.eulerAngles.y;
				position += 1;
				transforms[position] = balls[i].transform.eulerAngles.z;
				position += 1;
			}
			// On the break, exactly one potted ball picks this side's group by its number, 1 to 7
			// or 9 to 15, unless the shot is a scratch; 8 picks none.
			if((multiPlayerControl.breakShot && (onBreakBallsPotted == 1))) {
				if(!(scratch)) {
					if((onBreakBallName >= 1 && onBreakBallName <= 7)) {
						this.MyBalls1To7();
					}
					else if((onBreakBallName >= 9 && onBreakBallName <= 15)) {
						this.MyBalls9To15();
					}
				}
				this.CheckCollisions();
			}
			// After the break, the first ball potted while groups are open does the same; during a
			// scratch it is discarded.
			if(!(multiPlayerControl.breakShot)) {
				if(!(multiPlayerControl.groupAssigned) && !(nonBreakBallPotted==0)) {
					if(!(scratch)) {
						if((nonBreakBallPotted >= 1 && nonBreakBallPotted <= 7)) {
							this.MyBalls1To7();
						}
						else if((nonBreakBallPotted >= 9 && nonBreakBallPotted <= 15)) {
							this.MyBalls9To15();
						}
					}
					else {
						nonBreakBallPotted = 0;
					}
				}
			}
			nonBreakBallPotted = 0;
			multiPlayerControl.SetScriptsStatus();
			// Clearing breakShot sends every later shot down the non-break path.
			if(multiPlayerControl.breakShot) {
				multiPlayerControl.breakShot = false;
				this.CheckCollisions();
				// Fewer than 4 cushion hits summed from HsBreak, with nothing potted, makes the break a foul.
				if((boundryCollisions < 4 && onBreakBallsPotted == 0)) {
					scratch = true;
					scratchSender = false;
					multiPlayerControl.LoadFoulOnBrekShot();
				}
			}
			// The second argument is a code by turn and scratch: 0 when it was my turn, 1
			// otherwise, 2 for a scratch.
			if(!(scratch)) {
				if(multiPlayerControl.myChance) {
					Bonjour.SendTransform(transforms, 0, myScore, otherPlayerScore, network);
					sendStickData = true;
				}
				else {
					Bonjour.SendTransform(transforms, 1, myScore, otherPlayerScore, network);
				}
			}
			else {
				Bonjour.SendTransform(transforms, 2, myScore, otherPlayerScore, network);
			}
		}
	}
	
	/// <summary>
	/// Sums the first 15 HsBreak entries, starting from zero so repeated calls don't add up.
	/// </summary>
	public virtual void CheckCollisions () {
		boundryCollisions = 0;
		for(int j = 0; j < 15; j++) {
			boundryCollisions += multiPlayerControl.HsBreak[j];
		}
	}
	
	/// <summary>
	/// Table state comes from PlayerPrefs keys made of the ball index and the axis, such as
	/// 3ballposy.
	/// </summary>
	public virtual void ReceiveTransform () {
		if((PlayerPrefs.GetInt("winner") != 0)) {
		}
		if((PlayerPrefs.GetInt("winner") == 0)) {
			if(multiPlayerControl.breakShot) {
				if((PlayerPrefs.GetInt("chance") != 1 || PlayerPrefs.GetInt("chance") != 0)) {
					multiPlayerControl.breakShot = false;
				}
			}
			for(int i = 0; (i < 16); i++) {
				float value;
				Vector3 position;
				value = PlayerPrefs.GetFloat((i + "ballposx"));
				position = balls[i].transform.position;
				position.x = value;
				balls[i].transform.position = position;
				value = PlayerPrefs.GetFloat((i + "ballposy"));
				position = balls[i].transform.position;
				position.y = value;
				balls[i].transform.position = position;
				value = PlayerPrefs.GetFloat((i + "ballposz"));
				position = balls[i].transform.position;
				position.z = value;
				balls[i].transform.position = position;
				// Above y -0.6 a ball counts as on the table and is re-enabled; below it, as
				// potted.
				if((balls[i].transform.position.y > -0.6f)) {
					this.EnableBall(balls[i]);
				}
				if(!(multiPlayerControl.groupAssigned)) {
					// While groups are open, a potted ball gives this side the other group: a ball
					// whose name parses to 3 leads to MyBalls9To15.
					if((balls[i].transform.position.y < -0.6f)) {
						if((UnityScript.Lang.UnityBuiltins.parseInt((balls[i]).name) >= 1 && UnityScript.Lang.UnityBuiltins.parseInt((balls[i]).name) <= 7)) {
							this.MyBalls9To15();
						}
						else if((UnityScript.Lang.UnityBuiltins.parseInt((balls[i]).name) >= 9 && UnityScript.Lang.UnityBuiltins.parseInt((balls[i]).name) <= 15)) {
							this.MyBalls1To7();
						}
					}
				}
			}
			// Chance 1 gives me the turn, 0 gives it to the other player, and any other value
			// makes this side the scratch placer.
			if(((PlayerPrefs.GetInt("chance") == 1 || PlayerPrefs.GetInt("chance") == 0))) {
				if((PlayerPrefs.GetInt("chance") == 1)) {
					multiPlayerControl.myChance = true;
					multiPlayerControl.otherPlayerChance = false;
					sendStickData = true;
				}
				else {
					multiPlayerControl.myChance = false;
					multiPlayerControl.otherPlayerChance = true;
				}
				multiPlayerControl.SetScriptsStatus();
			}
			else {
				scratchSender = true;
				scratch = true;
				multiPlayerControl.MessageInitiate();
			}
			// Resets the mode that gated this call in Update, then loads the scores stored for
			// this device.
			PlayerPrefs.SetFloat("mode", 0);
			mode = 0;
			myScore = PlayerPrefs.GetInt("myScore");
			otherPlayerScore = PlayerPrefs.GetInt("othScore");
		}
	}
	
	/// <summary>
	/// True only when every ball's speed is at most 0.1, stopping at the first faster one; with an
	/// empty balls array the previous stopped value is returned.
	/// </summary>
	public virtual bool CheckVelocity () {
		foreach (GameObject ball in balls){
			if((ball.rigidbody.velocity.magnitude > 0.1f)) {
				stopped = false;
				break;
			}
			else {
				stopped = true;
			}
		}
		return stopped;
	}
	
	public virtual void EnableBall (GameObject ball) {
		ball.active = true;
		ball.rigidbody.constraints = (RigidbodyConstraints.None);
		ball.rigidbody.useGravity = true;
		ball.rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// While scratch holds, balls 0 to 14 turn kinematic so physics cannot move them during
	/// placement; balls[15] only has rotation frozen and stays visible and collidable in both
	/// cases.
	/// </summary>
	public virtual void ChangePhysics () {
		for(int i = 0; (i < 15); i++) {
			if(scratch) {
				balls[i].rigidbody.isKinematic = true;
			}
			else {
				balls[i].rigidbody.isKinematic = false;
			}
		}
		if(scratch) {
			balls[15].rigidbody.constraints = (RigidbodyConstraints.FreezeRotation);
			balls[15].renderer.enabled = true;
			balls[15].collider.enabled = true;
		}
		else {
			balls[15].rigidbody.constraints = (RigidbodyConstraints.None);
			balls[15].renderer.enabled = true;
			balls[15].collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Code 2 shows youWon and sets iWon, 1 shows youLost; any other value only marks the game
	/// over.
	/// </summary>
	public virtual void ShowWinner_Looser () {
		multiPlayerControl.isGameOver = true;
		if((PlayerPrefs.GetInt("winner") == 2)) {
			Instantiate(youWon, youWon.transform.position, Quaternion.identity);
			iWon = true;
		}
		if((PlayerPrefs.GetInt("winner") == 1)) {
			Instantiate(youLost, youLost.transform.position, Quaternion.identity);
		}
	}
	
	public virtual void OnGUI () {
		multiPlayerControl.myScore = myScore;
		multiPlayerControl.otherPlayerScore = otherPlayerScore;
		// When the placer's uiHandler.putBall goes false, placement ends once: the spot goes out
		// with mode 3, and setting putBall back true stops this block repeating.
		if(((scratch && scratchSender) && !(uiHandler.putBall))) {
			scratch = false;
			sendStickData = true;
			uiHandler.putBall = true;
			float[] transforms;
			transforms = new float[3];
			transforms[0] = balls[15].transform.position.x;
			transforms[1] = balls[15].transform.position.z;
			transforms[2] = 3;
			this.ChangePhysics();
			multiPlayerControl.OnScratchSetScripts();
			Bonjour.SendScratchData(transforms, network);
		}
	}
	
	/// <summary>
	/// Gives balls 0 to 6 the tag ball and 8 to 14 the tag AIBall, adding a point per ball already
	/// inactive in each group; balls[7] and balls[15] are untouched.
	/// </summary>
	public virtual void MyBalls1To7 () {
		Instantiate(solidBalls, Vector3.zero, Quaternion.identity);
		for(int j = 0; (j < 7); j++) {
			balls[j].tag = "ball";
			if(!(balls[j].active)) {
				myScore+= 1;
			}
		}
		for(int i = 8; (i < 15); i++) {
			balls[i].tag = "AIBall";
			if(!(balls[i].active)) {
				otherPlayerScore+= 1;
			}
		}
		multiPlayerControl.SetBallStatus();
		multiPlayerControl.groupAssigned = true;
	}
	
	public virtual void MyBalls9To15 () {
		Instantiate(stripBalls, Vector3.zero, Quaternion.identity);
		for(int j = 0; (j < 7); j++) {
			balls[j].tag = "AIBall";
			if(!(balls[j].active)) {
				otherPlayerScore+= 1;
			}
		}
		for(int i = 8; (i < 15); i++) {
			balls[i].tag = "ball";
			if(!(balls[i].active)) {
				myScore+= 1;
			}
		}
		multiPlayerControl.groupAssigned = true;
	}
	
	/// <summary>
	/// Kinematic or rigidbody-less balls keep their previous slot values, which are still sent.
	/// </summary>
	public virtual void SendAllBallVelocity () {
		for(int i = 0; (i <= 15); i++) {
			if(((balls[i].rigidbody) && !(balls[i].rigidbody.isKinematic))) {
				xSVL[i] = balls[i].rigidbody.velocity.x;
				zSVl[i] = balls[i].rigidbody.velocity.z;
			}
		}
		Bonjour.SendAllBallVelocity(xSVL, zSVl, network);
	}
	
	/// <summary>
	/// Only x and z are overwritten, so each ball keeps its local y velocity; slot i matches
	/// balls[i] on both devices.
	/// </summary>
	public virtual void ReceiveAllBallVelocity () {
		for(int i = 0; (i <= 15); i++) {
			if(((balls[i].rigidbody) && !(balls[i].rigidbody.isKinematic) && forceapplied)) {
				float velocityX;
				float velocityZ;
				Vector3 ballVelocity;
				velocityX = Bonjour.ReceiveAllBallVelocity(i, 0, network);
				velocityZ = Bonjour.ReceiveAllBallVelocity(i, 1, network);
				ballVelocity = balls[i].rigidbody.velocity;
				ballVelocity.x = velocityX;
				balls[i].rigidbody.velocity = ballVelocity;
				ballVelocity = balls[i].rigidbody.velocity;
				ballVelocity.z = velocityZ;
				balls[i].rigidbody.velocity = ballVelocity;
			}
		}
	}
	
}
