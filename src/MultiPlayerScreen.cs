/*
 * Multiplayer lobby. A connect button stores a mode, 1 or 2, in the Network key and opens a
 * connection. Update then polls that connection and sends this device's random number a few frames
 * after it connects. It loads a level once the Player key is nonzero and five seconds have passed.
 * While Network is nonzero, the Home, back and connect buttons do nothing and OnGUI draws a
 * spinning texture.
 */
using UnityEngine;

public class MultiPlayerScreen : GUIItemsManager 
{
	int 	startTime 		= 0;
	int 	sendTime 		= 0;
	
	float 	rotationAngle 	= 0;
	
	bool 	sended 			= false;
	
	float 	number;
	
	public 	GameObject 		_waiting;
	GameObject 				_loadedWaiting;
	public 	Rect 			_loopRect;
	public 	Texture 		_loopTexture;
	
	// Use this for initialization
	void Start () 
	{
		this.Init();
		Bonjour.Authenticate();
		// With int arguments Random.Range excludes the upper bound, so number is a whole value
		// from 1 to 999.
		number = Random.Range(1,1000); 
		PlayerPrefs.SetInt("Network",0);
		// Scales from a 1024x768 layout, e.g. a width of 100 becomes 200 on a 2048-pixel-wide
		// screen. The next line centres the rect horizontally at half the screen height and uses
		// the width for both sides.
		_loopRect = new Rect(_loopRect.x, _loopRect.y, _loopRect.width * Screen.width /1024, _loopRect.height * Screen.height /768);
		_loopRect = new Rect(Screen.width /2 - _loopRect.width /2, Screen.height/2,_loopRect.width,_loopRect.width);
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		Debug.Log("----- In Derived class event handle : " + item.name );
		
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			Debug.Log("----- In Derived class event handle : " + item.name );
			if( item.name == "Home" && PlayerPrefs.GetInt("Network") == 0) 
			{
				_screenManager.LoadScreen("MainScreen");
				if(_loadedWaiting != null)
				{
					Destroy(_loadedWaiting);
				}
			}
			else if( item.name ==  "GameCenter" && PlayerPrefs.GetInt("Network") == 0) 
			{
				Bonjour.Connect(number,1);
				PlayerPrefs.SetInt("Network",1);
				if(_loadedWaiting != null)
				{
					Destroy(_loadedWaiting);
				}
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "GameCenter_Pressed", null);	
				
			}
			else if(item.name == "BlueTooth" && PlayerPrefs.GetInt("Network") == 0)
			{
				Bonjour.Connect(number,2);
				if(_loadedWaiting != null)
				{
					Destroy(_loadedWaiting);
				}
				PlayerPrefs.SetInt("Network",2);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "BlueTooth_Pressed", null);	
			}	
		}
		
	}
	
	public override void OnBackButton()
	{
		if(PlayerPrefs.GetInt("Network") == 0)
		{
			_screenManager.LoadScreen("MainScreen");
			if(_loadedWaiting != null)
			{
				Destroy(_loadedWaiting);
			}
		}
	}
	
	void Update () 
	{
		// Send Seconds
		if(PlayerPrefs.GetInt("Network") != 0)
		{
			// The frame that finds the connection sets startTime to 1 and the next two frames
			// raise it to 2 and 3. At 3 the number is sent once, with sendTime truncated to whole
			// seconds.
			if(startTime == 0 && Bonjour.Connected(PlayerPrefs.GetInt("Network")) ==  true)
			{
				startTime = 1;
			}
			else if(startTime > 0 && !sended)
			{
				startTime++;
				if(startTime > 2)
				{
					Bonjour.SendSeconds(number,PlayerPrefs.GetInt("Network"));
					sendTime = (int)Time.time;
					sended = true;
				}
			}
			else if(sended && PlayerPrefs.GetInt("Player") != 0 && (Time.time - sendTime) >= 5f)
			{
				if(PlayerPrefs.GetInt("Room_Selected")== 1)
				{
					// Build index 3 when Room_Selected is 1, otherwise 7.
					Application.LoadLevel(3);
				}
				else
				{
					Application.LoadLevel(7);
				}
			}
		}
		
		if(!Bonjour.Connected(PlayerPrefs.GetInt("Network")))
		{
			
		}
		else if(_loadedWaiting == null)
		{
			_loadedWaiting = Instantiate(_waiting,_waiting.transform.position,Quaternion.identity) as GameObject;
		}
			
		checkUserButtonInput();
		
	}
	
	void OnGUI()
	{
		if(PlayerPrefs.GetInt("Network") != 0)
		{
			GUIUtility.RotateAroundPivot(rotationAngle,new Vector2(_loopRect.x + _loopRect.width/2, _loopRect.y + _loopRect.height/2));
			// Adds 5 degrees per OnGUI call, so the spin rate follows how many GUI events arrive.
			rotationAngle += 5; //rotation speed
			GUI.DrawTexture(_loopRect,_loopTexture);
		}
	}
}
