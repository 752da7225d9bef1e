/*
 * Pause menu. Resume and back return to the gameplay screen and call OnGameResume, while Restart
 * and Menu first request a full-screen ad and then load a scene. Receiver handles in-app purchase
 * results and acts only on a "true" status.
 */
using UnityEngine;

public class PauseScreen : GUIItemsManager 
{
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if( item.name == "Resume" ) 
			{
				// Resume and OnBackButton use the same screen name, so both paths return to one
				// screen.
				_screenManager.LoadScreen("GameplaySceen");
				ArcadeGameHandler.instance.OnGameResume();
				
			}
			else if(item.name == "Restart")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
				// Reloading the current scene index restarts the level from its initial state.
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name == "Menu")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
				Application.LoadLevel(0);
			}
		}
	}
	
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("GameplaySceen");
		ArcadeGameHandler.instance.OnGameResume();
	}
	
	/// <summary>
	/// Overridden with an empty body, so no base entry-completion behaviour runs for this screen.
	/// </summary>
	public override void OnEntryAnimationCompleted()
	{
	}
	
	void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{	
		Debug.Log("Data Received");
		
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
						Debug.Log("InAppNonConsumable: Request 1 completed");
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAds_Purchase_Completed", null);
						break;
					case "2":
						// Ids 2 and 3 set the 2x and 3x power flags; id 1 only logs and sends its
						// event label.
						PlayerPrefs.SetInt("2x_PowerUnlocked",1);
						Debug.Log("InAppNonConsumable: Request 2 completed");
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Rooms_Purchase_Completed", null);
						break;
					case "3":
						PlayerPrefs.SetInt("3x_PowerUnlocked",1);
						Debug.Log("InAppNonConsumable: Request 3 completed");
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "SkillShots_Purchase_Completed", null);
						break;
				}
			}
		}
	}
}
