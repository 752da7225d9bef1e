/*
 * Holds the turn and match state for a two-client game and switches this client's controls,
 * cameras and panels to match. Ball scripts write pot and scratch flags here. SetScriptsStatus or
 * OnScratchSetScripts then decides whose turn follows, clears the per-shot flags and loads the
 * unpause panel, ball panel and turn message. Pause and unpause are mirrored between clients
 * through Bonjour calls, and a receiver-side countdown ends the match if the pause lasts too long.
 * After game over, prefs are reset and the scene is reloaded for a rematch.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlayerControl : MonoBehaviour {
	/// <summary>
	/// EnableMyScript and DisableMyScripts always set myChance and otherPlayerChance to opposite
	/// values.
	/// </summary>
	public bool myChance;
	public bool otherPlayerChance;
	public bool groupAssigned;
	public gameplay gamePlay;
	public UserControl usercontrol;
	public bool myBallinHole;
	public bool otherPlyerBallinHole;
	public SenderReceiver senderReceiver;
	public bool breakShot;
	public Camera topCamera,mainCamera;
	public GameObject gameplay;
	/// <summary>
	/// Holds 15 entries, one per numbered ball, set to 1 by the boundary script on the break.
	/// </summary>
	public int[] HsBreak;
	public int myScore;
	public int otherPlayerScore;
	public GameObject unpausePanel;
	private int scratchShowFrame;
	private int scratchShowMaxFrames;
	private int foulShowFrame;
	private int foulShowMaxFrames;
	private float width,height;
	private float msgCurrentPosition , msgTargetPosition;
	public Texture[] message;
	public bool paused;
	public GameObject unPausePanelNoCamera,unPausePanelAndCamera,pausePanelReceiver,pausePanelSender,ballInHand,confirm,yourTurn,otherTurn,foul,solidBall,stripeBall,matchRequest,waiting;
	public bool isSolid;
	private bool BallStatusUpdated ;
	private int network;
	public bool receiverPause;
	public int receiverPauseTime;
	public Rect timerRect;
	public bool isGameOver;
	bool  messageLoaded;
	public GameObject replacedBall; 
	public GUIStyle style;

	/// <summary>
	/// Screen size is captured in Awake and turned into scale factors in Start against a 768×576
	/// layout, e.g. a 1536-wide screen gives width 2.
	/// </summary>
	public MultiPlayerControl(){
		myChance = true;
		breakShot = true;
		HsBreak = new int[15];
		scratchShowMaxFrames = 180;
		foulShowMaxFrames = 180;
		msgTargetPosition = 138;
	}

	public virtual void Start(){
		// Awake runs before Start, so width and height still hold raw pixels here. For example,
		// width 2 and height 2 give timerRect (764, 876, 100, 100).
		width = width / 768;
		height = height / 576;
		timerRect = new Rect(382*width , 438*height , 50*width , 50*height );
		network = PlayerPrefs.GetInt ("Network");
		}

	public virtual void Awake(){
		width = Screen.width ;
		height = Screen.height;
		msgCurrentPosition = Screen.width;
	}

	/// <summary>
	/// Only the first call has an effect, and it always sets isSolid true; BallStatusUpdated is
	/// cleared again only before a rematch reload.
	/// </summary>
	public virtual void SetBallStatus(){
		if (!BallStatusUpdated) {
			BallStatusUpdated = true;
				isSolid = true;
		}
	}

	/// <summary>
	/// After game over: shows the rematch prompt once when a request arrives, and reloads the
	/// table after the opponent confirms.
	/// </summary>
	public virtual void Update(){
		if (isGameOver && !messageLoaded && Bonjour.IsRequestReceived (network)) {
			Instantiate (matchRequest, Vector3.zero, Quaternion.identity);
			messageLoaded =true;
		}

		// Prefs are reset before LoadLevel so that the reloaded scene reads the cleared values.
		if (isGameOver && Bonjour.IsRequestConfirm (network)) {
			Bonjour.ResetValues(network);
			ResetGameValues();
			BallStatusUpdated = false;
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	/// <summary>
	/// The confirming side: it resets the same values, sends the confirm, then reloads.
	/// </summary>
	public virtual void rematchStart(){
		Bonjour.ResetValues(network);
		ResetGameValues();
		Bonjour.SendRematchIsConfirm (network);
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// The winner becomes Player 1 for the next game and the loser Player 2; MessageInitiate reads
	/// "Player". Stored shot values, chance, scores and winner are zeroed.
	/// </summary>
	public virtual void ResetGameValues(){
		if (senderReceiver.iWon) {
			PlayerPrefs.SetInt ("Player", 1);
		} else {
			PlayerPrefs.SetInt ("Player", 2);
		}
		PlayerPrefs.SetFloat ("stickposx",0);
		PlayerPrefs.SetFloat ("stickposx",0);
		PlayerPrefs.SetFloat ("stickposy",0);
		PlayerPrefs.SetFloat ("stickposz",0);
		PlayerPrefs.SetFloat ("stickrotx",0);
		PlayerPrefs.SetFloat ("stickroty",0);
		PlayerPrefs.SetFloat ("magnitude",0);
		PlayerPrefs.SetFloat ("mode",0);
		PlayerPrefs.SetFloat ("vlx",0);
		PlayerPrefs.SetFloat ("vly",0);
		PlayerPrefs.SetFloat ("vlz",0);
		PlayerPrefs.SetFloat ("angx",0);
		PlayerPrefs.SetFloat ("angy",0);
		PlayerPrefs.SetFloat ("angz",0);
		PlayerPrefs.SetInt ("chance", 0);
		PlayerPrefs.SetInt ("myScore", 0);
		PlayerPrefs.SetInt ("othScore", 0);
		PlayerPrefs.SetInt ("winner", 0);		
	}

	/// <summary>
	/// Called after a shot. The shooter keeps the turn only if an own ball went in and there was no
	/// scratch. The receiver follows the "chance" pref: 1 takes the turn, 0 gives it up and other
	/// values change nothing.
	/// </summary>
	public virtual void SetScriptsStatus(){
		senderReceiver.anyBallCollision = false;
		if (myChance) {
			if (myBallinHole && !senderReceiver.scratch) {
				EnableMyScript ();
			} else {
				DisableMyScripts ();
			}		
		}

		if(otherPlayerChance){
			if (PlayerPrefs.GetInt ("chance") == 0) { //if got values of ball is not in hole
				DisableMyScripts ();
			} else if (PlayerPrefs.GetInt ("chance") == 1) {
				
				EnableMyScript ();
			}
		}

		// Per-shot flags are cleared only after they have been read, so the next shot starts
		// fresh.
		PlayerPrefs.SetInt ("chance", 0);
		myBallinHole = false;
		otherPlyerBallinHole = false;

		if (!breakShot) {
			LoadUnpausePanel ();
		} else if (breakShot) {
			// CheckCollisions must run before boundryCollisions is read. For example, on the
			// break, on the receiver with 3 boundary contacts, no panel is loaded.
			senderReceiver.CheckCollisions ();
			if(senderReceiver.boundryCollisions >= 4 || myChance){
					LoadUnpausePanel ();
			}	
		}
		// Runs after myChance has been updated, so the turn message matches the new turn.
		MessageInitiate ();	
	}

	/// <summary>
	/// The side marked scratchSender takes the turn with firstTime true; the other side waits.
	/// </summary>
	public virtual void OnScratchSetScripts(){
		if (senderReceiver.scratchSender) {
			EnableMyScript ();
			gamePlay.firstTime = true;
		} 
		else {
			DisableMyScripts ();
			gamePlay.firstTime = false;
		}
		LoadUnpausePanel ();
	}
	/// <summary>
	/// trueballCollision is cleared at every turn change; the camera follows
	/// usercontrol.activateTopCamera.
	/// </summary>
	public virtual void EnableMyScript(){
		senderReceiver.trueballCollision = false;
		if (usercontrol.activateTopCamera) {
			mainCamera.enabled = false;
			topCamera.enabled = true;
		} else {
			mainCamera.enabled = true;
			topCamera.enabled = false;
		}
		gameplay.active = true;
		gamePlay.enabled = true;
		usercontrol.enabled = true;
		myChance = true;
		otherPlayerChance = false;
	}

	/// <summary>
	/// The waiting side always watches through the top camera.
	/// </summary>
	public virtual void DisableMyScripts(){
		senderReceiver.trueballCollision = false;
		topCamera.enabled = true;
		mainCamera.enabled = false;
		gameplay.active = false;
		gamePlay.enabled = false;
		usercontrol.enabled = false;
		myChance = false;
		otherPlayerChance = true;
	}

	public virtual void LoadFoulOnBrekShot(){
		if (PlayerPrefs.GetInt ("winner") == 0) {
			Instantiate (foul, Vector3.zero, Quaternion.identity);
		}
	}

	public virtual void MessageInitiate(){
		if (breakShot) {
			if (PlayerPrefs.GetInt ("Player") == 1 ) {
				if (senderReceiver.CheckVelocity ()) {
					if (otherPlayerChance)
						return;
				}
			}
		}

		// The branches are tried in order: foul, ball in hand, your turn, other turn. Each needs
		// no break shot, CheckVelocity true and winner 0.
		if (!breakShot && senderReceiver.CheckVelocity () && senderReceiver.scratch && !senderReceiver.scratchSender && PlayerPrefs.GetInt ("winner") == 0) {
			Instantiate (foul, Vector3.zero, Quaternion.identity);
		}
		else if (!breakShot && senderReceiver.CheckVelocity () && senderReceiver.scratch && senderReceiver.scratchSender && PlayerPrefs.GetInt ("winner") == 0) {
			// Ball in hand disables the controls but leaves myChance unchanged.
			Instantiate (ballInHand, Vector3.zero, Quaternion.identity);
			Instantiate (confirm, Vector3.zero, Quaternion.identity);
			topCamera.enabled	 =true;
			mainCamera.enabled = false;
			gameplay.active = false;
			gamePlay.enabled = false;
			usercontrol.enabled = false;
		}
		else if (!breakShot && senderReceiver.CheckVelocity () && myChance && PlayerPrefs.GetInt ("winner") == 0) {		
				Instantiate (yourTurn, Vector3.zero, Quaternion.identity);
		} 
		else if (!breakShot && senderReceiver.CheckVelocity () && otherPlayerChance && PlayerPrefs.GetInt ("winner") == 0) {			
				Instantiate (otherTurn, Vector3.zero, Quaternion.identity);
		}	
	}

	public virtual void LoadUnpausePanel(){ // instantiats unpause and ball status
		// While a scratch is set, neither panel is created.
		if (!senderReceiver.scratch) {
			Instantiate (unpausePanel, Vector3.zero, Quaternion.identity);
			
			LoadBallPanel();
		}
	}

	public virtual void LoadBallPanel(){ // instantiate ball status panel		
		if (groupAssigned) {
		
			// Leftover panels are destroyed first so only one ball panel exists; LoadBallPanel2
			// skips this step.
			GameObject[] leftOver = GameObject.FindGameObjectsWithTag ("BallPanel");
			foreach (var item in leftOver) {
				Destroy (item);
			}

			// isSolid is this client's group, so on the opponent's turn the other group's panel is
			// shown.
			if (myChance) {
				if (isSolid) {
					Instantiate (solidBall, Vector3.zero, Quaternion.identity);
				} else {
					Instantiate (stripeBall, Vector3.zero, Quaternion.identity);
				}
			} else {
				if (isSolid) {
					Instantiate (stripeBall, Vector3.zero, Quaternion.identity);
				} else {
					Instantiate (solidBall, Vector3.zero, Quaternion.identity);
				}
			}
		}
	}

	public virtual void LoadBallPanel2(){ // instantiate ball status panel	
		if (groupAssigned) {
			if (myChance) {
				if (isSolid) {
					Instantiate (solidBall, Vector3.zero, Quaternion.identity);
				} else {
					Instantiate (stripeBall, Vector3.zero, Quaternion.identity);
				}
			} else {
				if (isSolid) {
					Instantiate (stripeBall, Vector3.zero, Quaternion.identity);
				} else {
					Instantiate (solidBall, Vector3.zero, Quaternion.identity);
				}
			}
		}
	}

	public virtual void LoadUnpausePanel2(){
			Instantiate (unpausePanel, Vector3.zero, Quaternion.identity);		
	}

	public virtual void RemoveUnpausePanel(){
		// Must only be called while an UnpausePanel(Clone) exists, since the result of
		// GameObject.Find is used without a check.
		UnPauseItems set2 = GameObject.Find ("UnpausePanel(Clone)").GetComponent ("UnPauseItems") as UnPauseItems;
		set2.ChangeDestRect ();
		set2.toRemove = true;
		// eventTime is Time.time truncated to whole seconds.
		set2.eventTime = (int)Time.time;
		RemoveBallPanel ();
	}

	/// <summary>
	/// The panel names must match the clone names that LoadBallPanel creates.
	/// </summary>
	public virtual void RemoveBallPanel(){ // while unpauseing remove ball status panel
		if (groupAssigned) {
			if (myChance) {
				if (isSolid) {
					BallPanelToRemove ("SolidBall(Clone)");
			
				} else {					
					BallPanelToRemove ("StrepBall(Clone)");				
				}
			} else {			
				if (isSolid) {
					BallPanelToRemove ("StrepBall(Clone)");					
				} else {					
					BallPanelToRemove ("SolidBall(Clone)");
				
				}
			}
		}
	}

	/// <summary>
	/// Does nothing if the panel is not found.
	/// </summary>
	public virtual void BallPanelToRemove(string panelName){
		GameObject go = GameObject.Find (panelName);
		if (go) {
			UnPauseItems setValues = go.GetComponent ("UnPauseItems") as UnPauseItems;
			setValues.ChangeDestRect ();
			setValues.toRemove = true;
			setValues.eventTime = (int)Time.time;
		}
	}

	public virtual void PauseGame(){ // when pause button in the pause panel was pressed
		if (myChance) {		
			gameplay.active = false;
			gamePlay.enabled = false;
			usercontrol.enabled = false;	
			usercontrol.DestroyTut ("TopToDown(Clone)");
			usercontrol.DestroyTut ("RightToLeftHand(Clone)");
			usercontrol.DestroyTut  ("DragStickMessage(Clone)");
			usercontrol.DestroyTut  ("ReleaseFinger(Clone)");
			usercontrol.DestroyTut  ("SpinMessage(Clone)") ;	
			}

		// Sends game state 1 for pause; UnPauseGame sends 0.
		Instantiate (pausePanelSender, pausePanelSender.transform.position, Quaternion.identity);
		RemoveBallPanel ();
		Bonjour.SendGameState (1, network);
		paused = true;
	}

	public virtual void UnPauseGame(){ // when unpause buttn in the unpausepanel is pressed
		if (myChance) {			
			gameplay.active = true;
			gamePlay.enabled = true;
			usercontrol.enabled = true;			
		}
		receiverPause = false;
		paused = false;
		Bonjour.SendGameState (0, network);
	}

	public virtual void LoadPauseForReceiver(){ // the other player not pausing gets this pause panel
		Instantiate(pausePanelReceiver,pausePanelReceiver.transform.position ,Quaternion.identity);
		receiverPause = true;
		// Stored as whole seconds; OnGUI counts down from this value.
		receiverPauseTime = (int)Time.time;
		RemoveBallPanel ();
		
		GameObject go = GameObject.Find ("UnpausePanel(Clone)");
		if (go) {
			UnPauseItems set = go.GetComponent ("UnPauseItems") as UnPauseItems;
			set.ChangeDestRect ();
			set.toRemove = true;
			set.eventTime = (int)Time.time;
		}			
	}

	public virtual void UnLoadPauseForReceiver(){ // when master clien clicks unpause btn in the pausepanel both clients removes it
		receiverPause = false;
		GameObject go = GameObject.Find ("PausePanelReceiver(Clone)");
		if (go != null) {
			UnPauseItems set = go.GetComponent ("UnPauseItems") as UnPauseItems;
			set.ChangeDestRect ();
			set.toRemove = true;
			set.eventTime = (int)Time.time;
			// The unpause panel is restored only when the receiver's pause panel was found.
			LoadUnpausePanel ();
		}
	}

	public virtual void LoadWaiting(){
		Instantiate (waiting, Vector3.zero, Quaternion.identity);
	}

	public virtual void OnGUI(){		
		if (receiverPause) {
			// The countdown is 10 minus the elapsed time, truncated. For example, paused at 100.7
			// stores 100, and at 104.2 the label shows 5. sec first equals 0 once more than 9
			// seconds have passed, which disconnects and loads scene 0.
			int sec = (int)(10 - (Time.time - receiverPauseTime));
			if(sec == 0){
				Bonjour.Disconnect(network);
				Application.LoadLevel(0);
			}
			
			GUI.Label (timerRect, sec.ToString (),style);
		}
	}

	public virtual void ReplaceBall(GameObject orignal,Quaternion rotations , Texture texture , Transform target){
		GameObject go = (GameObject)Instantiate (replacedBall, orignal.transform.position, rotations);
		// The string form of GetComponent with as yields null if the component is absent.
		ReplacedBall2 replacedBatll = go.GetComponent ("ReplacedBall2") as ReplacedBall2;
		replacedBatll.target = target;
		replacedBatll.orignalObject = orignal;
		replacedBatll.speed = orignal.rigidbody.velocity.magnitude ;
		go.transform.rotation = rotations;
		go.renderer.material.mainTexture = texture;
	}


}
