/*
 * Shows the level-finished screen: Start reports the one-based level and lights one star texture
 * per earned star, and a settled screen offers Next, Restart or Menu; after the entry animation an
 * ad is requested and every second completion also asks for a rating.
 */
using UnityEngine;

public class Arcade_Level_Finish : GUIItemsManager 
{
	private LevelManager _levelManager;
	private ArcadeGameHandler _arcadeHandler;
	private int m_currentLevel;
	public Texture _enableStar;
	public Texture _disableStar_alpha;
	public GUITexture[] _starGUITexture;
	/// <summary>
	/// Static, so the count is kept across scene reloads rather than reset with each screen.
	/// </summary>
	private static int miSuccessCount = 0;
	void Start () 
	{
		Init();
		_levelManager = GameObject.Find ("LevelManager").GetComponent<LevelManager>();
		_arcadeHandler = GameObject.Find ("GameManager").GetComponent<ArcadeGameHandler>();
		m_currentLevel = _levelManager.GetLevel ();

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Level " + (m_currentLevel + 1).ToString() + " Finish", null);

		// _getStars must not exceed _starGUITexture.Length; slots past the earned count keep their
		// assigned texture.
		for (int i=0; i<_levelManager._getStars; i++)
		{
			_starGUITexture[i].texture = _enableStar;
		}

	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
		{
			if (item.name == "Next")
			{
				_levelManager.SetNextLevel(m_currentLevel + 1);
				_screenManager.LoadScreen("InitialScreen");
			}
			else if(item.name == "Restart")
			{
				_levelManager.SetSameLevel(m_currentLevel);
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name == "Menu") 
				Application.LoadLevel (0);
		}
	}

	public override void OnEntryAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
		miSuccessCount++;
		// Counts 1, 2, 3, 4 give the rating request on the 2nd and 4th completions.
		if (miSuccessCount%2 == 0)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
		}
	}
}
