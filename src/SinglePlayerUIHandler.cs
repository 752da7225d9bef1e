/*
 * Routes named button events to game control in a local game or to multiplayer control in a
 * networked one, chosen by the Network preference (0 means local). Start spawns the opening
 * panels: ball-in-hand plus confirm for a local game or for player 1, and the opponent-break panel
 * for player 2. In a networked game, Update returns to scene 0 when the connection drops. While
 * paused, OnGUI shows a countdown and disconnects when it reaches zero. OnPause and OnResume keep
 * the isPause and pauseTime state that OnGUI reads.
 */
using System;
using UnityEngine;

[Serializable]
public class SinglePlayerUIHandler : MonoBehaviour
{
	
	public GameObject unpausePanel;
	public GameObject pausePanel;
	public GameObject ballInHand;
	GameObject loadedPanel;
	public GameObject confirmPanel;
	public GameObject oppBreak;
	public GameControl gameControl ;
	public MultiPlayerControl multiControl;
	public bool putBall;
	public Camera cam;
	public Camera mainCam;
	bool isPause=false;
	int pauseTime=0;
	int network;
	public GUIStyle style;
	Rect timerRect;
	
	float width=0;
	float height=0;
	public AudioClip buttonClick;
	public virtual void Awake()
	{
		width=Screen.width;
		height=Screen.height;
	}
	public virtual void Start ()
	{
		// Scale factors against 768x576; the timer rect (482,438,50,50) becomes (964,876,100,100)
		// on a 1536x1152 screen.
		width=width/768.0f;
		height=height/576.0f;
		timerRect=new Rect(482*width,438*height,50*width,50*height);
		
		network=PlayerPrefs.GetInt("Network");
		if(network==0)
		{
			// loadedPanel is overwritten at once, so it ends up referencing only the confirm
			// panel.
			loadedPanel=(GameObject) Instantiate(ballInHand,Vector3.zero,Quaternion.identity);//for firstshot.
			loadedPanel=(GameObject) Instantiate(confirmPanel,Vector3.zero,Quaternion.identity); //for first shot.
		}
		else
		{
			if(PlayerPrefs.GetInt("Player")==1)//1 is for HOst..
			{
				loadedPanel=(GameObject) Instantiate(ballInHand,Vector3.zero,Quaternion.identity);//for firstshot.
				loadedPanel=(GameObject) Instantiate(confirmPanel,Vector3.zero,Quaternion.identity); //for first shot.
	
			}
			else if(PlayerPrefs.GetInt("Player")==2)
			{
				Instantiate(oppBreak,Vector3.zero,Quaternion.identity);
			}
		}
	}
	
	public virtual void UIHandler (string name)
	{
		bool temp=true;
		// name is the itemName of the pressed GUI item; unmatched names do nothing.
		if(name=="Pause")
		{
			OnPause();
		}
		else if(name=="SwitchCamera")
		{
			// Flips between the two cameras; afterwards exactly one of them is enabled.
			if(cam.enabled==temp)
			{
				mainCam.enabled=true;
				cam.enabled=false;
			}
			else
			{
				mainCam.enabled=false;
				cam.enabled=true;
			}
		}
		else if(name=="Resume")
		{
			OnResume();
		}
		else if(name=="Retry")
		{
			if(network==0)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				// Rematch is handled only after game over. If no request has arrived yet, this
				// side sends one and shows waiting; otherwise it starts the rematch.
				if(multiControl.isGameOver==true)
				{
					if(!Bonjour.IsRequestReceived(network))
					{
						Bonjour.SendRematchRequest(network);
						multiControl.LoadWaiting();
					}
					else
					{
						multiControl.rematchStart();
					}
				}
			}
		}
		else if(name=="Home")
		{
			if(network!=0)
			{
				Bonjour.Disconnect(network);
			}
			Application.LoadLevel(0);
		}
		else if(name=="Confirm")
		{
			// A local confirm hands control back to gameplay and loads the unpause panel; the ball
			// panel loads only once groups are assigned.
			if(network==0)
			{
				gameControl.ConfirmToGamePlayScript();
				gameControl.LoadUnpausePanel();
				if(gameControl.groupAsigned)
					gameControl.OnConfirmLoadBallPanel();
			}
			else
			{
				multiControl.LoadUnpausePanel();
			}
			// Clears the flag set by OnFoulLoadPanel.
			putBall=false;
		}
	}
	
	public virtual void OnGUI ()
	{
		if(network!=0)
		{
		if(isPause)
		{
			int lostTime=(int)Time.time;
			// Ten-second countdown from the pause time, truncated to whole seconds; e.g. paused at
			// 40 with the time now 45.7 gives 10-5.7=4.3, shown as 4. Reaching 0 disconnects,
			// resets and loads scene 0.
			int time=(int)(10-(Time.time-pauseTime));
			if(time==0)
			{
				Bonjour.Disconnect(network);
				multiControl.ResetGameValues();
				Application.LoadLevel(0);
			}
		GUI.Label(timerRect,(time).ToString(),style);
		}
		}
		
	}
	
	public virtual void Update ()
	{
		if(network!=0)
		{
			// Checked every frame in networked games; a lost connection resets game values and
			// loads scene 0.
			if(Bonjour.Connected(network)==false)
			{
				multiControl.ResetGameValues();
				Application.LoadLevel(0);
			}
		}
	}
	
	public virtual void OnPause ()
	{
		isPause=true;
		if(network==0)
		{
			// Locally, the pause panel spawns at its prefab position, the game pauses, and
			// tutorial hint objects with these clone names are removed.
			loadedPanel=(GameObject)Instantiate(pausePanel,pausePanel.transform.position,Quaternion.identity);

			gameControl.pause=true;
			gameControl.PuaseGame();

			gameControl.usercontrol.DestroyTut("TopToDown(Clone)");
			gameControl.usercontrol.DestroyTut("RightToLeftHand(Clone)");
			gameControl.usercontrol.DestroyTut("DragStickMessage(Clone)");
			gameControl.usercontrol.DestroyTut("ReleaseFinger(Clone)");
			gameControl.usercontrol.DestroyTut("SpinMessage(Clone)");
		}
		else
		{
			multiControl.PauseGame();
			// Start of the countdown that OnGUI shows.
			pauseTime=(int)Time.time;
		}
	}

	public virtual void OnResume ()
	{
		isPause=false;
		if(network==0)
		{
			gameControl.ResumeGame();
		}
		else
		{
			// A networked resume unpauses, reloads the ball panel and spawns the unpause panel.
			multiControl.UnPauseGame();
			multiControl.LoadBallPanel2();
			loadedPanel=(GameObject)Instantiate(unpausePanel,Vector3.zero,Quaternion.identity);
		}
	}
	
	public virtual void OnFoulLoadPanel ()
	{
		// Called on a foul: spawns the ball-in-hand and confirm panels and sets putBall until
		// Confirm clears it.
		loadedPanel=(GameObject) Instantiate(ballInHand,Vector3.zero,Quaternion.identity);//for ball in hand.
		loadedPanel=(GameObject) Instantiate(confirmPanel,Vector3.zero,Quaternion.identity); //for ball in hand.
		putBall=true;
	}

}
