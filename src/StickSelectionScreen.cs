/*
 * Cue stick picker with three powers saved as the "StickPower" multiplier 1.0, 1.2 or 1.5.
 * mgtPreviousPower holds the highlighted tile, so a new pick swaps textures on just two tiles and
 * sets the stick material's texture. A locked stick starts a non-consumable purchase whose result
 * comes back through Receiver.
 */
using UnityEngine;

public class StickSelectionScreen : GUIItemsManager
{
	public GUITexture _oneXpower;
	public GUITexture _twoXpower;
	public GUITexture _threeXpower;
	public GUITexture _twoX_lockGUI,_threeX_lockGUI;
	private GUITexture mgtPreviousPower;
	
	public Texture2D _selectionImage;
	public Texture2D _normalImage;
	public Texture2D _alphaImage;
	
	public Material _userStickMaterial;
	public Texture _normalStickTexture;
	public Texture _twoXpowerStickTexture;
	public Texture _threeXpowerStickTexture;
	
	// Use this for initialization
	void Start ()
	{
		Init();
		// The stored multiplier is compared exactly with the same float literals that
		// OnSelectedEvent writes.
		if(PlayerPrefs.GetFloat("StickPower") == 1.0f)
		{
			mgtPreviousPower = _oneXpower;
		}
		else if(PlayerPrefs.GetFloat("StickPower") == 1.2f)
		{
			mgtPreviousPower = _twoXpower;
		}
		else if(PlayerPrefs.GetFloat("StickPower") == 1.5f)
		{
			mgtPreviousPower = _threeXpower;
		}
		
		mgtPreviousPower.texture = _selectionImage;
		
		// Unlock flags only hide the lock overlays by swapping in _alphaImage.
		if(PlayerPrefs.GetInt("2x_PowerUnlocked") == 1)
		{
			_twoX_lockGUI.texture = _alphaImage;
		}
		if(PlayerPrefs.GetInt("3x_PowerUnlocked") == 1)
		{
			_threeX_lockGUI.texture = _alphaImage;
		}
	}
		
	/// <summary>
	/// GUI Item Managers event handling.
	/// </summary>
	/// <param name='item'>
	/// Item clicked.
	/// </param>
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			/// Normal Power Stick.            
			if(item.name=="1x_PowerStick")
			{
				Debug.Log("Normal Power Stick Selected");
				
				_oneXpower.texture = _selectionImage;
				
				mgtPreviousPower.texture = _normalImage;
				
				// Tracking the tile lets the next pick reset it without knowing which one it was.
				mgtPreviousPower = _oneXpower;
				
				/// PlayerPrefs.
				PlayerPrefs.SetFloat("StickPower",1.0f);
				
				// This changes the shared material asset, so every renderer using it shows the new
				// texture.
				_userStickMaterial.mainTexture = _normalStickTexture;
			}
			
			/// 2X Power Stick
			else if(item.name=="2x_PowerStick")
			{
				// A locked stick leaves the selection unchanged and sends purchase id "2" with
				// Receiver as the callback; Receiver treats "2" as this stick.
				if(PlayerPrefs.GetInt("2x_PowerUnlocked") == 1)
				{
					Debug.Log("Double Power Stick Selected");
					
					_twoXpower.texture = _selectionImage;
					
					mgtPreviousPower.texture = _normalImage;
					
					mgtPreviousPower = _twoXpower;
					
					/// PlayerPrefs.
					PlayerPrefs.SetFloat("StickPower",1.2f);
					
					_userStickMaterial.mainTexture = _twoXpowerStickTexture;
                }
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"2",Receiver);
				}
			}
			
			/// 3X Power Stick
			else if(item.name=="3x_PowerStick")
			{
				if(PlayerPrefs.GetInt("3x_PowerUnlocked") == 1)
				{
					Debug.Log("Triple Power Stick Selected");
					
					_threeXpower.texture = _selectionImage;
					
					mgtPreviousPower.texture = _normalImage;
					
					mgtPreviousPower = _threeXpower;
					
					/// PlayerPrefs.
					PlayerPrefs.SetFloat("StickPower",1.5f);
					
					_userStickMaterial.mainTexture = _threeXpowerStickTexture;
                }
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"3",Receiver);
				}
			}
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
		// Only the exact string "true" acts. "false" and any other status do nothing beyond the
		// log.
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
								Debug.Log("InAppNonConsumable: Request 1 completed");
								// Id "1" changes no state here; it only logs and sends the event.
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RemoveAds_Purchase_Completed");
							break;
							case "2":
								
								// The unlock is saved and the overlay hidden, but the stick is not
								// selected, so the player taps it again.
								PlayerPrefs.SetInt("2x_PowerUnlocked",1);
								_twoX_lockGUI.texture = _alphaImage;
								Debug.Log("InAppNonConsumable: Request 2 completed");
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Rooms_Purchase_Completed");
							break;
							case "3":
					
								PlayerPrefs.SetInt("3x_PowerUnlocked",1);
								_threeX_lockGUI.texture = _alphaImage;
								Debug.Log("InAppNonConsumable: Request 3 completed");
								ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"SkillShots_Purchase_Completed");
							break;

					}
					break;
			}
		}
		
	}
}
