/*
 * Handles pausing during play. The pause button and the back button both load PauseScreen and call
 * ArcadeGameHandler's OnGamePause. Both also destroy any object named after a turMsg entry plus
 * "(Clone)", the suffix Instantiate adds.
 */
using UnityEngine;

public class PauseButton : GUIItemsManager 
{
	
	public string[] turMsg;
	GameObject msgObj;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if( item.name == "PauseButton" ) 
			{
				Debug.Log("Pause Game");
				_screenManager.LoadScreen("PauseScreen");
				ArcadeGameHandler.instance.OnGamePause();
				for(int i =0; i < turMsg.Length; i++)
				{
					// Find returns one object, so at most one clone per name is removed on each
					// call.
					msgObj = GameObject.Find(turMsg[i]+"(Clone)");
			
				    if(msgObj != null)
					{
						Destroy(msgObj);
					}
				}
				
			}	
		}
	}
	
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("PauseScreen");
		ArcadeGameHandler.instance.OnGamePause();
		for(int i =0; i < turMsg.Length; i++)
		{
			msgObj = GameObject.Find(turMsg[i]+"(Clone)");
			
		    if(msgObj != null)
			{
				Destroy(msgObj);
			}
		}	
	}
}
