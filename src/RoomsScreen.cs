/*
 * Lets the player choose one of three table rooms. A press on a room or theme button writes the
 * room number, 1 to 3, to the Room_Selected key in PlayerPrefs, and SetRoom then reads that key
 * back and restyles all three room buttons, so the stored value, not the press, decides what is
 * shown. Start runs Init before SetRoom, so the stored room is marked as soon as the screen opens.
 * MainScreen writes 1 to Room_Selected on first launch, so a fresh install opens with room 1
 * marked.
 */
using UnityEngine;

/// <summary>
/// Table room selection; the chosen room is stored in Room_Selected and shown by SetRoom.
/// </summary>
public class RoomsScreen : GUIItemsManager 
{
	/// <summary>
	/// SetRoom overwrites all four state textures of these buttons, so state textures assigned in
	/// the editor are replaced once a room is marked.
	/// </summary>
	public GUIItemButton	_room1_ButtonManager;
	public GUIItemButton	_room2_ButtonManager;
	public GUIItemButton	_room3_ButtonManager;
	
	/// <summary>
	/// Each is given the same image as its button's normal state whenever SetRoom runs.
	/// </summary>
	public GUITexture		_room1_guiTexture;
	public GUITexture		_room2_guiTexture;
	public GUITexture		_room3_guiTexture;

	public Texture2D		_select_Image;
	public Texture2D		_select_HoverImage;
	public Texture2D		_alreadySelect_Image;
	public Texture2D		_oneDollorImage_Unpress;
	public Texture2D		_oneDollorImage_Press;
	public Texture2D		_alphaImage;
	
	
	// Use this for initialization
	void Start () 
	{
		// Init runs first so the manager is set up before SetRoom changes the buttons' textures.
		Init();
		SetRoom();
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		// Presses made before the manager reaches Settled are dropped, not queued.
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			// Back returns to Supplies, not to the main menu.
			if( item.name == "Back" ) 
			{
				_screenManager.LoadScreen("Supplies");
			}
			else if ( item.name == "Enter_Room1" || item.name == "Theme_1" ) 
			{
				// Enter_Room1 and Theme_1 both pick room 1, as do Enter_Room2 and Theme_2 for room
				// 2; room 3 can only be picked through Enter_Room3.
				PlayerPrefs.SetInt("Room_Selected",1);
				SetRoom();
			}
			else if(item.name == "Enter_Room2" ||  item.name == "Theme_2")
			{
				PlayerPrefs.SetInt("Room_Selected",2);
				SetRoom();
			}
			else if(item.name == "Enter_Room3")
			{
				PlayerPrefs.SetInt("Room_Selected",3);
				SetRoom();
			}
		}
	}
	
	/// <summary>
	/// The selected room gets the same image for every button state; the others get select images
	/// with a hover variant.
	/// </summary>
	void SetRoom()
	{
		// A value other than 1, 2 or 3 matches no branch, so a missing key, read as 0, leaves
		// every texture as it was.
		if(PlayerPrefs.GetInt("Room_Selected")== 1)
		{
			_room1_guiTexture.texture 				= _alreadySelect_Image;
			_room1_ButtonManager._texNormalState 	= _alreadySelect_Image;
			_room1_ButtonManager._texHoverState 	= _alreadySelect_Image;
			_room1_ButtonManager._texSelectedState 	= _alreadySelect_Image;
			_room1_ButtonManager._texDisabledState 	= _alreadySelect_Image;
			
			// Unselected rooms show the plain select image at rest and the hover image for the
			// hover, selected and disabled states.
			_room2_guiTexture.texture 				= _select_Image;
			_room2_ButtonManager._texNormalState 	= _select_Image;
			_room2_ButtonManager._texHoverState 	= _select_HoverImage;
			_room2_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room2_ButtonManager._texDisabledState 	= _select_HoverImage;
			
			_room3_guiTexture.texture 				= _select_Image;
			_room3_ButtonManager._texNormalState 	= _select_Image;
			_room3_ButtonManager._texHoverState 	= _select_HoverImage;
			_room3_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room3_ButtonManager._texDisabledState 	= _select_HoverImage;
		}
		else if(PlayerPrefs.GetInt("Room_Selected")== 2)
		{
			_room2_guiTexture.texture 				= _alreadySelect_Image;
			_room2_ButtonManager._texNormalState 	= _alreadySelect_Image;
			_room2_ButtonManager._texHoverState 	= _alreadySelect_Image;
			_room2_ButtonManager._texSelectedState 	= _alreadySelect_Image;
			_room2_ButtonManager._texDisabledState 	= _alreadySelect_Image;
			
			_room1_guiTexture.texture 				= _select_Image;
			_room1_ButtonManager._texNormalState 	= _select_Image;
			_room1_ButtonManager._texHoverState 	= _select_HoverImage;
			_room1_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room1_ButtonManager._texDisabledState 	= _select_HoverImage;
			
			_room3_guiTexture.texture 				= _select_Image;
			_room3_ButtonManager._texNormalState 	= _select_Image;
			_room3_ButtonManager._texHoverState 	= _select_HoverImage;
			_room3_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room3_ButtonManager._texDisabledState 	= _select_HoverImage;
		}
		else if(PlayerPrefs.GetInt("Room_Selected")== 3)
		{
			_room3_guiTexture.texture 				= _alreadySelect_Image;
			_room3_ButtonManager._texNormalState 	= _alreadySelect_Image;
			_room3_ButtonManager._texHoverState 	= _alreadySelect_Image;
			_room3_ButtonManager._texSelectedState 	= _alreadySelect_Image;
			_room3_ButtonManager._texDisabledState 	= _alreadySelect_Image;
			
			_room1_guiTexture.texture 				= _select_Image;
			_room1_ButtonManager._texNormalState 	= _select_Image;
			_room1_ButtonManager._texHoverState 	= _select_HoverImage;
			_room1_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room1_ButtonManager._texDisabledState 	= _select_HoverImage;
			
			_room2_guiTexture.texture 				= _select_Image;
			_room2_ButtonManager._texNormalState 	= _select_Image;
			_room2_ButtonManager._texHoverState 	= _select_HoverImage;
			_room2_ButtonManager._texSelectedState 	= _select_HoverImage;
			_room2_ButtonManager._texDisabledState 	= _select_HoverImage;
		}
	}
}
