/*
 * Character picker and difficulty menu. The player's character is kept one-based in miDefaultChar
 * and saved zero-based under "myChar", and the AI always takes the previous character. A
 * difficulty button saves its level and a level number, then loads scene 1.
 */
using UnityEngine;

public class SinglePlayerScreen : GUIItemsManager
{
	public GUIItemImage[] _Charecters;
	public GUIItemButton[] _ArrowButton;
	
	public int miDefaultChar;
	public int miAIChar;
	
	// Use this for initialization
	void Start () 
	{
		// Initialize the items
		Init();
		
		miDefaultChar = 1 + PlayerPrefs.GetInt("myChar");
	
		// The AI choice wraps: with 3 characters, player 1 gives AI 3 and player 2 gives AI 1.
		miAIChar = miDefaultChar == 1 ? _Charecters.Length:miDefaultChar -1;
		ChangeAvatar();
	}
	
	/// <summary>
	/// GUI Item Managers event handling.
	/// </summary>
	/// <param name='item'>
	/// Item clicked.
	/// </param>
	public override void OnSelectedEvent (GUIItem item)
	{
		// Clicks are ignored until the manager's state is Settled.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : "+ item.name);
			
			/// Home Button
			if(item.name == "Home")
			{				
				_screenManager.LoadScreen("MainScreen");
			}
			
			/// Easy Button
			else if(item.name == "EasyMode")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"EasyMode_Pressed");
				PlayerPrefs.SetInt("Difficult",1);
				// Room_Selected 1 gives level 2, and any other value, including an unset key read
				// as 0, gives 5. All three difficulty buttons follow this rule and differ only in
				// the "Difficult" value 1, 2 or 3 and the event name.
				int miLevelToLoad = 2;
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					miLevelToLoad = 2;
				}
				else
				{
					miLevelToLoad = 5;
				}
				PlayerPrefs.SetInt("LevelToLoad",miLevelToLoad);
				
				Application.LoadLevel(1);
			}
			
			/// Medium Button
			else if(item.name == "MediumMode")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"MediumMode_Pressed");
				PlayerPrefs.SetInt("Difficult",2);
				int miLevelToLoad = 2;
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					miLevelToLoad = 2;
				}
				else
				{
					miLevelToLoad = 5;
				}
				PlayerPrefs.SetInt("LevelToLoad",miLevelToLoad);
				
				Application.LoadLevel(1);
			}
			
			/// Hard Button
			else if(item.name == "HardMode")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"HardMode_Pressed");
				PlayerPrefs.SetInt("Difficult",3);
				int miLevelToLoad = 2;
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					miLevelToLoad = 2;
				}
				else
				{
					miLevelToLoad = 5;
				}
				PlayerPrefs.SetInt("LevelToLoad",miLevelToLoad);
				
				Application.LoadLevel(1);
			}
			
			/// Next
			else if(item.name == "Next")
			{
				miDefaultChar += 1;
				
				// Next wraps from the last character back to 1, while Prev below stops at 1
				// instead of wrapping.
				miDefaultChar = miDefaultChar > _Charecters.Length ?  1:miDefaultChar;
			
				ChangeAvatar();
			}
			
			/// Prev
			else if(item.name == "Prev")
			{
				miDefaultChar -= 1;
				miDefaultChar = miDefaultChar == 0 ?  1:miDefaultChar;
				ChangeAvatar();
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Raises the back button event.
	/// </summary>
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("MainScreen");
	}
	
	
	/// <summary>
	/// When screen exits, its invoked
	/// </summary>
	public override void OnExitAnimationCompleted()
	{
		// Saves both picks again on leaving, with the same zero-based offset as ChangeAvatar.
		PlayerPrefs.SetInt("myChar", miDefaultChar - 1);
		PlayerPrefs.SetInt("aiChar", miAIChar - 1);

	}
	
	private void ChangeAvatar()
	{ 
		miAIChar = miDefaultChar == 1 ? _Charecters.Length:miDefaultChar -1;
		PlayerPrefs.SetInt("myChar", miDefaultChar - 1);
		PlayerPrefs.SetInt("aiChar", miAIChar - 1);
		
		// Only the portrait at the zero-based index stays active.
		int miCharToShow = miDefaultChar-1;
		for(int i = 0; i < _Charecters.Length; i ++)
		{
			if(i == miCharToShow)
			{
				_Charecters[i].gameObject.SetActive(true);
			}
			else
			{
				_Charecters[i].gameObject.SetActive(false);
			}
		}
		
		// _ArrowButton[1] is hidden at the last character and _ArrowButton[0] at the first. With a
		// single character only this first branch runs.
		if(miDefaultChar == _Charecters.Length)
		{
			_ArrowButton[0].gameObject.SetActive(true);
			_ArrowButton[1].gameObject.SetActive(false);	
		}
		else if( miDefaultChar == 1)
		{
			_ArrowButton[0].gameObject.SetActive(false);
			_ArrowButton[1].gameObject.SetActive(true);
		}
		else
		{
			_ArrowButton[0].gameObject.SetActive(true);	
			_ArrowButton[1].gameObject.SetActive(true);		
		}
	}

}
