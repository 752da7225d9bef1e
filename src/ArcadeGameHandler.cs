/*
 * Runs one arcade pool round. A shot turns off aiming and spends a cue. When the balls settle,
 * OnBallsStop picks one of three outcomes: another shot, a finished level or game over. The
 * handler drives LevelManager, CueBallManager, the input and gameplay components and
 * ScreenManager. The shared field _currectState is also written by LevelManager. The camera flags
 * only record a choice; the cameras are switched when the next shot is set up.
 */
using UnityEngine;

public class ArcadeGameHandler : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so it is null until this component's Start has run.
	/// </summary>
	public static ArcadeGameHandler instance;
	
	
	public bool m_isTopCameraEnable;
	public bool m_isUserCameraEnable;
	
	public enum _gameStates{
		NOT_STARTED=0,
		PAUSED=1,
		RUNNING=2,
		RESTART=3,
		GAMEOVER=4,
		LEVEL_FINISH=5
	};
	public _gameStates _currectState;
	
	public Camera _userCamera;
	public Camera _topCamera;
	
	public GameObject _cueLeftBG;
	public GameObject _cueLeftText;
	public CheckForVelocity _checkVelocity;
	public UserControl2 _userControl;
	public GamePlayArcade _gamePlay;
	public CueBallManager _cueManager;
	public LevelManager _levelManager;
	public ScreenManager _screenManager;
	public TipsBannerManager _tipsBannerManager;
	public AudioSource bgVolume;
	
	/// <summary>
	/// Set by OnCueSink and read in OnLevelFinish, where it turns a finished level into game over.
	/// </summary>
	public bool isCueSinked;

	// Use this for initialization
	void Start () {
	
		instance = this;
		SetUserCamera();
	}
	
	#region GAMEPLAY_EVENTS
	public void OnBallHit()
	{
		_checkVelocity.SetBallsMoving(true);
		_gamePlay.enabled = false;
		// Counting the shot here is what OnBallsStop and CheckTipsConditionAndSend later read
		// through _cueLeft and FinishedInShots.
		_levelManager.SetCueLeft();
		_screenManager.mcurGUIItemsManager.CloseCurrentScreen();
	}
	
	public void OnBallsStop()
	{
		// A shot that touched no ball ends the round. OnGameOver sets GAMEOVER, so none of the
		// branches below run afterwards.
		if(_cueManager.m_collsionCount == 0)
		{
			OnGameOver();
		}
		if(_currectState == _gameStates.LEVEL_FINISH)
		{
			OnLevelFinish();
		}
		else if(_levelManager._cueLeft > 0 && _currectState != _gameStates.GAMEOVER)
		{
			// Sets up another shot: restore the cue ball, re-enable input, choose the camera from
			// the flags set by SetUserCamera or SetTopCamera, then show the tip and the gameplay
			// screen.
			_cueManager.ResetCueBall();
			_cueManager.SetRenderEnable();
			_cueManager.ResetCollisionCount();
			_userControl.enabled = true;
			_gamePlay.enabled = true;
			
			if(m_isUserCameraEnable)
			{
				_userCamera.enabled=true;
				_topCamera.enabled=false;
			}
			else 
			{
				_userCamera.enabled=false;
				_topCamera.enabled=true;
			}
			CheckTipsConditionAndSend();
			_checkVelocity.SetBallsMoving(false);
			_screenManager.LoadScreen("GameplaySceen");
		}
		else if(_currectState != _gameStates.GAMEOVER )
		{
			OnGameOver();
		}
	}
	#endregion

	#region CAMERA_EVENT
	public void SetUserCamera()
	{
		m_isUserCameraEnable = true;
		m_isTopCameraEnable = false;
	}
	
	public void SetTopCamera()
	{
		m_isUserCameraEnable = false;
		m_isTopCameraEnable = true;
	}
#endregion
	
	#region GAME_EVENTS
	//Handling Game States
	public void OnGamePause()
	{
		_userControl.enabled = false;
		_gamePlay.enabled=false;
		_currectState = _gameStates.PAUSED;
	}
	
	public void OnGameResume()
	{
		_userControl.enabled = true;
		_gamePlay.enabled=true;
		_currectState = _gameStates.RUNNING;
	}
	
	public void OnGameOver()
	{
		_currectState = _gameStates.GAMEOVER;
		// With cues left this is a foul. The foul screen is loaded only when no object named
		// ArcadeFoul already exists, so repeated calls do not stack it.
		if(_levelManager._cueLeft<=0)
		{
			_screenManager.LoadScreen("LevelFailedScreen");
		}
		else
		{
			GameObject arcadeFoul = GameObject.Find("ArcadeFoul");
			if(arcadeFoul == null)
			{
				_screenManager.LoadScreen("ArcadeFoul");
			}
		}
		_cueLeftBG.SetActive(false);
		_cueLeftText.SetActive(false);
	}
	public void OnCueSink()
	{
		isCueSinked = true;
	}
	
	public void OnLevelFinish()
	{
		// Sinking the cue ball on the shot that clears the table still counts as game over.
		if(!isCueSinked)
		{
			_currectState = _gameStates.LEVEL_FINISH;
			// Index Length-1 is the last entry of _level, e.g. index 9 when there are 10 levels.
			if(_levelManager.GetLevel()==_levelManager._level.Length-1)
			{
				_screenManager.LoadScreen("Last_LevelFinish");
			}
			else
			{
				_screenManager.LoadScreen("LevelFinishScreen");
			}
			_levelManager.CheckForStar();
			_cueLeftBG.SetActive(false);
			_cueLeftText.SetActive(false);
		}
		else
		{
			OnGameOver();
		}

	}
	#endregion
	/// <summary>
	/// Reloads the given level index and marks the round RUNNING; the cameras are only switched at
	/// the next OnBallsStop.
	/// </summary>
	public void JumpNextLevel(int updateLevel)
	{
		_levelManager.Init(updateLevel);
		SetUserCamera();
		_currectState = _gameStates.RUNNING;
		_gamePlay.enabled=true;
	}
	
	private void CheckTipsConditionAndSend()
	{
		// FinishedInShots already includes the shot just taken. Example: _shotsFor2Star 5 and
		// FinishedInShots 2 give 2 < 4, so 5-(2+1)=2 and the banner reads 2 cue balls left for 3
		// stars. Branches are tried top down, so only the first threshold still in reach makes a
		// banner, and none appears once all are passed.
		int curLevel = _levelManager.GetLevel();
		int shotsToNewTip = 0;
		if(_levelManager.FinishedInShots < _levelManager._level[curLevel]._shotsFor2Star - 1)
		{
			shotsToNewTip = (_levelManager._level[curLevel]._shotsFor2Star - (_levelManager.FinishedInShots+1));
			_tipsBannerManager.CreateBanner(shotsToNewTip.ToString() + " Cue Balls Left for 3 Stars");
		}
		else if(_levelManager.FinishedInShots < _levelManager._level[curLevel]._shotsFor1Star - 1)
		{
			shotsToNewTip = (_levelManager._level[curLevel]._shotsFor1Star - (_levelManager.FinishedInShots+1));
			_tipsBannerManager.CreateBanner(shotsToNewTip.ToString() + "  Cue Balls Left for 2 Stars");
		}
		else if(_levelManager.FinishedInShots < _levelManager._level[curLevel]._shotsFor1Star)
		{
			shotsToNewTip = (_levelManager._level[curLevel]._shotsFor1Star - (_levelManager.FinishedInShots));
			_tipsBannerManager.CreateBanner(shotsToNewTip.ToString() + " Cue Balls Left for 1 Stars");
		}
	}
}
