/*
 * Shows the level-failed screen: Start finds the level manager, reads the current level and
 * reports it one-based, and a settled screen lets Restart reload this scene on the same level or
 * Menu load scene 0.
 */
using UnityEngine;

public class Arcade_Level_Failed : GUIItemsManager 
{
	private LevelManager _levelManager;
	private ArcadeGameHandler _arcadeHandler;
	private int m_currentLevel;
	
	void Start ()
	{
		Init ();
		_levelManager = GameObject.Find ("LevelManager").GetComponent<LevelManager>();
		_arcadeHandler = GameObject.Find ("GameManager").GetComponent<ArcadeGameHandler>();
		m_currentLevel = _levelManager.GetLevel ();
		
		// The stored level is zero-based here, so GetLevel returning 2 reports "Level 3 Failed".
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Level " + (m_currentLevel + 1).ToString() + " Failed", null);
	}

	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
		{
			if (item.name == "Restart")
			{
				_levelManager.SetSameLevel (m_currentLevel);
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name == "Menu") 
				Application.LoadLevel (0);
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
	}
}
