/*
 * Shows the briefing for the selected level: Start splits the saved "stage_level" key into stage
 * and shot labels and finds the matching StarsAndShotsInfo entry for the three star targets, and
 * Let's Play saves a scene index under LevelToLoad before loading scene 1.
 */
using UnityEngine;

public class InitialScreen : GUIItemsManager 
{
	public GUIText _star_1_text;
	public GUIText _star_2_text;
	public GUIText _star_3_text;
	public GUIText _stage_text;
	public GUIText _level_text;
	public StarsAndShotsInfo[] _stage_levels;
	// Use this for initialization
	void Start () 
	{
		Init();

		string m_stageInfo = PlayerPrefs.GetString("Selected_Stage_Level");
		// The key needs an underscore, as in "2_5", or index [1] is out of range.
		string[] m_splitStageInfo = m_stageInfo.Split(new char []{'_'});
		_stage_text.text = "Stage " + m_splitStageInfo[0];
		_level_text.text = "Skill Shot  #" + m_splitStageInfo[1];
		for (int i = 0; i < _stage_levels.Length; i++)
		{
			if (PlayerPrefs.GetString("Selected_Stage_Level") == _stage_levels[i].stage_level)
			{
				// With _shotsFor1Star 5 and _shotsFor2Star 3 the targets read 5, 4 and 2 shots.
				_star_1_text.text = "Clear In " + _stage_levels[i]._shotsFor1Star.ToString() + " Shots";
				_star_2_text.text = "Clear In " + (_stage_levels[i]._shotsFor1Star - 1).ToString() + " Shots";
				// The singular "Shot" is picked when the count shown is 1 or less.
				if (_stage_levels[i]._shotsFor2Star - 1 > 1)
					_star_3_text.text = "Clear In " + (_stage_levels[i]._shotsFor2Star - 1).ToString() + " Shots";
				else
					_star_3_text.text = "Clear In " + (_stage_levels[i]._shotsFor2Star - 1).ToString() + " Shot";
			}
		}
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
		{
			if(item.name == "Let's Play")
			{
				// Room_Selected equal to 1 picks 4; any other value, including an unset key read
				// as 0, picks 6.
				int m_selectedRoom = 4;
				if (PlayerPrefs.GetInt("Room_Selected") == 1)
					m_selectedRoom = 4;
				else
					m_selectedRoom = 6;

				PlayerPrefs.SetInt("LevelToLoad", m_selectedRoom);
				Application.LoadLevel(1);
			}
		}
	}

	public override void OnBackButton ()
	{
		_screenManager.LoadScreen("MainScreen");
	}
}
