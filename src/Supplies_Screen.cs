/*
 * Store screen for three non-consumable purchases: remove ads, rooms and skill shots, requested
 * with ids "1", "2" and "3". Each has a bool mirrored from PlayerPrefs that Start reads. A click
 * on an unowned item sends a request, and on success Receiver sets the flag, saves it and calls
 * SetInAppItemsUI, which blanks and disables the owned items' controls.
 */
using UnityEngine;

public class Supplies_Screen : GUIItemsManager
{
	public GUIItemButton _skillShotsPurchaseButton;
	public GUIItemButton _skillShotsBGButton;
	public GUITexture _skillShotsDollorImage;
	public GUITexture _skillShotsBG;
	public GUITexture _UnlockSkillShotsText;
	public bool _isSkillShotsPurchased;
	
	public GUIItemButton _removeAdsButton;
	public GUIItemButton _removeAdsBGButton;
	public GUITexture _removeAdsDollorImage;
	public GUITexture _removeAdsBG;
	public GUITexture _removeAdsText;
	public bool _isRemoveAdsDone;
	
	public GUIItemButton _roomsDollorButton;
	public GUITexture _roomsDollorButtonImage;
	public bool _isRoomsPurchased;
	
	public Texture2D _alphaImage;
	// Use this for initialization
	void Start ()
	{
		// Initialize the items.
		Init();
		// "UnlockRooms" is written as 1 before it is read, so _isRoomsPurchased is true after
		// every Start and the rooms item opens RoomsScreen.
		PlayerPrefs.SetInt("UnlockRooms",1);
		if(PlayerPrefs.GetInt("RemoveAds") == 1)
		{
			_isRemoveAdsDone = true;
		}
		if(PlayerPrefs.GetInt("UnlockRooms") == 1)
		{
			_isRoomsPurchased = true;
		}
		if(PlayerPrefs.GetInt("UnlockSkillShots") == 1)
		{
			if(PlayerPrefs.GetInt("UnlockSkillShots") == 1)
			{
				// Once skill shots are owned, the level key writes run again each time the screen
				// starts.
				UnLockSkillShots();
			}
			_isSkillShotsPurchased = true;
		}
		
		/// Setup the UI
		SetInAppItemsUI();
	}
	
	/// <summary>
	/// GUI Item Managers event handling.
	/// </summary>
	/// <param name='item'>
	/// Item clicked.
	/// </param>
	public override void OnSelectedEvent (GUIItem item)
	{
		// Clicks are handled only once the manager's state is Settled.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			/// Back Button
			if(item.name == "Back")
			{				
				_screenManager.LoadScreen("MainScreen");
			}
					
			else if(item.name == "UnLockSkillShotsValue" || item.name == "UnLockSkillShotsBG")
			{
				// An owned item ignores clicks, so no second request is sent.
				if(_isSkillShotsPurchased == false)
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"3",Receiver);
				}
			}
			else if(item.name == "RoomsValue" || item.name == "RoomsBG")
			{
				if(_isRoomsPurchased == true)
				{
					// Owned rooms open RoomsScreen instead of buying.
					_screenManager.LoadScreen("RoomsScreen");
				}
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"2",Receiver);
				}
			}
			
			/// Remove ADs
			else if(item.name == "RemoveAdsBG" || item.name == "RemoveAdsValue")
			{
				if(_isRemoveAdsDone == false)
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"1",Receiver);
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Screens back button press event.
	/// </summary>
	/// 
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("MainScreen");
	}
	
	
	/// <summary>
	/// Setups the in app items User Interface.
	/// </summary>
	public void SetInAppItemsUI()
	{
		// This only hides and disables, never restores, so calling it after each purchase just
		// re-applies the same textures to items already owned.
		if(_isSkillShotsPurchased == true)
		{
			// All four state textures are replaced so the button stays blank whatever state it
			// enters.
			_skillShotsPurchaseButton._texNormalState = _alphaImage;
			_skillShotsPurchaseButton._texHoverState = _alphaImage;
			_skillShotsPurchaseButton._texSelectedState = _alphaImage;
			_skillShotsPurchaseButton._texDisabledState = _alphaImage;
			_skillShotsPurchaseButton.enabled = false;
			
			_skillShotsBGButton._texNormalState = _alphaImage;
			_skillShotsBGButton._texHoverState = _alphaImage;
			_skillShotsBGButton._texSelectedState = _alphaImage;
			_skillShotsBGButton._texDisabledState = _alphaImage;
			_skillShotsBGButton.enabled = false;
			
			_skillShotsDollorImage.texture = _alphaImage;
			_skillShotsBG.texture = _alphaImage;
			_UnlockSkillShotsText.texture = _alphaImage;
		}
		if(_isRemoveAdsDone == true)
		{
			_removeAdsButton._texNormalState = _alphaImage;
			_removeAdsButton._texHoverState = _alphaImage;
			_removeAdsButton._texSelectedState = _alphaImage;
			_removeAdsButton._texDisabledState = _alphaImage;
			_removeAdsButton.enabled = false;
			_removeAdsButton.enabled = false;
			
			_removeAdsBGButton._texNormalState = _alphaImage;
			_removeAdsBGButton._texHoverState = _alphaImage;
			_removeAdsBGButton._texSelectedState = _alphaImage;
			_removeAdsBGButton._texDisabledState = _alphaImage;
			
			_removeAdsDollorImage.texture = _alphaImage;
			_removeAdsBG.texture = _alphaImage;
			_removeAdsText.texture = _alphaImage;
		}
		
		if(_isRoomsPurchased == true)
		{
			_roomsDollorButton._texNormalState = _alphaImage;
			_roomsDollorButton._texHoverState = _alphaImage;
			_roomsDollorButton._texSelectedState = _alphaImage;
			_roomsDollorButton._texDisabledState = _alphaImage;
			
			_roomsDollorButtonImage.texture = _alphaImage;
			
			_roomsDollorButton.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Receiver event received from native.
	/// </summary>
	/// <param name='reqType'>
	/// Req type.
	/// </param>
	/// <param name='requestedId'>
	/// Requested category.
	/// </param>
	void Receiver(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		Debug.Log("Data Received");
		// Only the exact string "true" changes anything. A failure leaves the flags as they were,
		// so the item can be requested again.
		if(receivedStatus == "false")
		{
			
		}
		else if (receivedStatus == "true")
		{
			switch(reqType)
			{
				// Consumable results only log on this screen.
				case eEXTERNAL_REQ_TYPE.InAppConsumable:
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
					break;
					
				case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
					switch(requestedId)
					{
							case "1":
							
								// Each flag is set before SetInAppItemsUI because that method
								// reads the flags.
								_isRemoveAdsDone = true;
								PlayerPrefs.SetInt("RemoveAds",1);
								SetInAppItemsUI();
								Debug.Log("InAppNonConsumable: Request 1 completed");
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RemoveAds_Purchase_Completed");
							break;
							case "2":
							
								_isRoomsPurchased = true;
								PlayerPrefs.SetInt("UnlockRooms",1);
								SetInAppItemsUI();
								Debug.Log("InAppNonConsumable: Request 2 completed");
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Rooms_Purchase_Completed");
							break;
							case "3":
							
								_isSkillShotsPurchased = true;
								PlayerPrefs.SetInt("UnlockSkillShots",1);
								SetInAppItemsUI();
								// Skill shots also write the level keys, as Start does.
								UnLockSkillShots();
								Debug.Log("InAppNonConsumable: Request 3 completed");
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"SkillShots_Purchase_Completed");
							break;
					
					}
					break;
			}
		}
		
	}
	
	private void UnLockSkillShots()
	{
		for(int i = 1; i <= 10; i++)
		{
			// Writes 30 keys, one for each group 1–3 and level 1–10, each set to 1 (for example
			// "2_Level_7_Lock").
			PlayerPrefs.SetInt("1_Level_"+i+"_Lock",1);
		}
		for(int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("2_Level_"+i+"_Lock",1);
		}
		for(int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("3_Level_"+i+"_Lock",1);
		}
	}
}
