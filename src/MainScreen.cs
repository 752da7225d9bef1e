/*
 * Main menu screen built on GUIItemsManager. Awake sets which menu buttons show and asks the
 * external interface to initialize and show a top banner. Start then calls Init, seeds first-run
 * defaults, zeroes the per-match PlayerPrefs keys and matches the music volume to the saved
 * setting. Button presses go through OnSelectedEvent, which acts only while the manager is
 * Settled. A remove-ads purchase answers through Receiver, which hides the button and saves
 * RemoveAds so that later runs of Start hide it too.
 */
using UnityEngine;


public class MainScreen : GUIItemsManager 
{
	/// <summary>
	/// Awake, Start and Receiver use these four buttons without checking for null, so all of them
	/// must be assigned in the inspector.
	/// </summary>
	public GUIItemButton _MultiplayerButton = null;
	public GUIItemButton _GameCenterButton = null;
	public GUIItemButton _AchievementButton = null;
	public GUIItemButton _RemoveAdsButton = null;
	
	AudioSource _gameMusic 	= null;
	
	void Awake()
	{
		_GameCenterButton.gameObject.SetActive(false);
		_AchievementButton.gameObject.SetActive(true);
		_MultiplayerButton.gameObject.SetActive(false);
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
		
		// Banner ads enable.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();
		
		// Written as 1 on every visit to the menu, whatever any purchase result says.
		PlayerPrefs.SetInt("UnlockRooms",1);
		
		if (PlayerPrefs.GetInt("RemoveAds") == 1) 
		{
			_RemoveAdsButton.gameObject.SetActive(false);
		}
		
		// GetInt gives 0 for a missing key, so this block runs only until Load_Time_Pool is first
		// saved as 1. That first run seeds guidelines on (2), music and sound at 1 and room 1.
		if(PlayerPrefs.GetInt("Load_Time_Pool")== 0)
		{ 	
			PlayerPrefs.SetInt("Load_Time_Pool", 1 );
			PlayerPrefs.SetInt("GuideLines",2);
			PlayerPrefs.SetFloat("MusicVolume",1f);
			PlayerPrefs.SetFloat("gameSound",1f);
			PlayerPrefs.SetInt("Room_Selected",1);
		}
		else
		{	
		
		}
		
		// Reset on each visit so a new match starts from zero; Network 0 is also what
		// MultiPlayerScreen requires before it lets Home, back or a connect button act.
		PlayerPrefs.SetInt("Network",0);
		PlayerPrefs.SetInt("Player",0);
		PlayerPrefs.SetInt("Player",0);
		PlayerPrefs.SetFloat("stickposx",0);
		PlayerPrefs.SetFloat("stickposx",0);
		PlayerPrefs.SetFloat("stickposy",0);
		PlayerPrefs.SetFloat("stickposz",0);
		PlayerPrefs.SetFloat("stickrotx",0);
		PlayerPrefs.SetFloat("stickroty",0);
		PlayerPrefs.SetFloat("magnitude",0);
		PlayerPrefs.SetFloat("mode",0);
		PlayerPrefs.SetFloat("vlx",0);
		PlayerPrefs.SetFloat("vly",0);
		PlayerPrefs.SetFloat("vlz",0);
		PlayerPrefs.SetFloat("angx",0);
		PlayerPrefs.SetFloat("angy",0);
		PlayerPrefs.SetFloat("angz",0);
		PlayerPrefs.SetInt("chance",0);
		PlayerPrefs.SetInt("myScore",0);
		PlayerPrefs.SetInt("othScore",0);
		PlayerPrefs.SetInt("winner",0);
		
		// An object named userCamera with an AudioSource must exist in the scene, or this line
		// throws.
		_gameMusic = GameObject.Find("userCamera").GetComponent<AudioSource>();
		
		// Only an exact 0 mutes; any other saved value plays at full volume.
		if (PlayerPrefs.GetFloat("MusicVolume") == 0) 
		{
			_gameMusic.volume = 0;
		} 
		else 
		{
			_gameMusic.volume = 1f;
		}
		
		// A missing key reads as 0, so StickPower starts at 1; a saved 0 is also raised to 1.
		if (PlayerPrefs.GetFloat("StickPower") == 0) // StickPower
		{
			PlayerPrefs.SetFloat("StickPower",1f);
		}
		
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if( item.name == "SinglePlayer" ) 
			{
				_screenManager.LoadScreen("SinglePlayerScreen");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Exhinition_Pressed", null);
			}
			else if( item.name ==  "MultiPlayer" ) 
			{
				_screenManager.LoadScreen("MultiPlayerScreen");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MultiPlayer_Pressed", null);
			}
			else if( item.name ==  "Settings" ) 
			{
				_screenManager.LoadScreen("SettingsScreen");
			}
			else if( item.name ==  "GameCenter" || item.name ==  "Achievement")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty, null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Achievement_Pressed", null);
			}
			else if( item.name ==  "FaceBook" )
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.LikeOnFacebook, string.Empty, null);
			}
			else if( item.name ==  "RemoveAds" )
			{
				// Id "1" comes back to Receiver with the purchase result; this is the only request
				// here that passes a callback.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"1",Receiver);
			}
			else if( item.name ==  "SkillShots" )
			{
				_screenManager.LoadScreen("Stage");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "SkillShots_Pressed", null);
			}
			else if( item.name ==  "Supplies" )
			{
				_screenManager.LoadScreen("Supplies");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Supplies_Pressed", null);	
			}		
		}
	}
	
	
	public override void OnBackButton()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
	}
	
	void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{	
		Debug.Log("Data Received");
		
		// Only the exact string "true" leads to any action; "false" and anything else are ignored.
		if(receivedStatus == "false")
		{
		}
		else if(receivedStatus == "true")
		{
			if (reqType ==eEXTERNAL_REQ_TYPE.InAppConsumable)
			{
				switch(requestedId)
		        {
					case "1":
						Debug.Log("InAppConsumable: Request 1 completed");
						break;
					case "2":
						Debug.Log("InAppConsumable: Request 2 completed");
						break;
					case "3":
						break;
				}
			}
			else if (reqType ==eEXTERNAL_REQ_TYPE.InAppNonConsumable)
			{
				switch(requestedId)
				{
					case "1":
						_RemoveAdsButton.gameObject.SetActive(false);	
						PlayerPrefs.SetInt("RemoveAds",1);
						Debug.Log("InAppNonConsumable: Request 1 completed");
						break;
					case "2":
						PlayerPrefs.SetInt("UnlockRooms",1);
						Debug.Log("InAppNonConsumable: Request 1 completed");
						break;
					case "3":
						PlayerPrefs.SetInt("UnlockSkillShots",1);
						UnLockSkillShots();
						break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Writes 30 keys, for prefixes 1 to 3 and levels 1 to 10, e.g. "2_Level_7_Lock" = 1.
	/// SetStars.SetLock reads the same "(stage+1)_name_Lock" form and treats a nonzero value as
	/// unlocked.
	/// </summary>
	void UnLockSkillShots()
	{
		for(int i = 1; i <= 10;i++)
		{
			PlayerPrefs.SetInt("1_Level_"+i+"_Lock",1);
		}
		for(int i = 1; i <= 10;i++)
		{
			PlayerPrefs.SetInt("2_Level_"+i+"_Lock",1);
		}
		
		for(int i = 1; i <= 10;i++)
		{
			PlayerPrefs.SetInt("3_Level_"+i+"_Lock",1);
		}
	}
	
}
