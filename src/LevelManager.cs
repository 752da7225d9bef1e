/*
 * Holds per-level data and the counters of the current round: cues left, shots taken, balls sunk
 * and time. Start finds the level from the saved stage_level key and Init loads it.
 * ArcadeGameHandler spends cues through SetCueLeft. When a level ends, it calls CheckForStar,
 * which saves stars and unlocks the next level in PlayerPrefs. OnBallSink and the timer write the
 * handler's state directly.
 */
using UnityEngine;

[System.Serializable]
public class StarsAndShotsInfo
{
	public string stage_level;
	public int _shotsFor3Star;
	public int _shotsFor2Star;
	public int _shotsFor1Star;
}

public class LevelManager : MonoBehaviour
{
	public LevelInfo[] _level;
	private GameObject m_loadedBalls;
	public Transform _cueBall;
	
	public int m_currentLevel;
	public int _sinkCount;
	public int _cueLeft;
	public int _stage;
	public int _getStars;
	
	public float _timeLeft;
	public GUIText _textTimeLeft;
	public GUIText _textCueLeft;
	
	public int FinishedInShots;
	public ArcadeGameHandler _arcadeGameHandler;
	public GamePlayArcade _gamePlay;
	
	void Start () {
		// The key has the form stage_level, e.g. "2_3" gives _stage 2. The loop picks the entry
		// whose _name equals the whole key; if none matches, m_currentLevel keeps its serialized
		// value.
		string fullStage = PlayerPrefs.GetString ("Selected_Stage_Level");
		string[] x = fullStage.Split('_');
		_stage = int.Parse(x[0]);
		
		for (int i = 0; i<_level.Length; i++)
		{
			if(_level[i]._name == fullStage){
				m_currentLevel = i;
				break;
			}
		}
		Init (m_currentLevel);
	}
	
	void Update () {
		if(_arcadeGameHandler._currectState==ArcadeGameHandler._gameStates.RUNNING && _level[m_currentLevel]._isTimeBased)
		{
			_timeLeft -= Time.deltaTime;
			_textTimeLeft.text = "Time Left:"+((int)_timeLeft).ToString();
			if(_timeLeft <= 0)
			{
				// A timeout sets GAMEOVER directly, without the screens OnGameOver loads.
				_arcadeGameHandler._currectState = ArcadeGameHandler._gameStates.GAMEOVER;
			}
		}
	}
	
	public void ResetValues()
	{
		
	}
	
	public void Init (int level) {
		_sinkCount = 0;
		FinishedInShots = 0;
		m_currentLevel = level;
		// Destroying the previous instance leaves one ball set in the scene when a level is
		// reloaded.
		if(m_loadedBalls!=null)
			Destroy(m_loadedBalls);
		m_loadedBalls = ((GameObject)Instantiate(_level[m_currentLevel]._balls,_level[m_currentLevel]._balls.transform.position,Quaternion.identity));
		_timeLeft = _level[m_currentLevel]._timeLimit;
		_cueLeft = _level[m_currentLevel]._shotsLimit;	
		_textCueLeft.text = "Cue Left:" + _cueLeft.ToString();
		_cueBall.position = _level[m_currentLevel]._cuePosition;
		// GamePlayArcade reads this during placement to reset the cue ball offline.
		_gamePlay.start_Ball_startpos = _level[m_currentLevel]._cuePosition;
	}

	public void OnBallSink()
	{
		_sinkCount++;
		// Exact match, so the level finishes once, on the sink that reaches the target.
		if(_sinkCount == _level[m_currentLevel]._ballsToSink)
		{
			_arcadeGameHandler._currectState = ArcadeGameHandler._gameStates.LEVEL_FINISH;
		}
	}
	
	/// <summary>
	/// Called once per shot; Init resets FinishedInShots for each level.
	/// </summary>
	public void SetCueLeft()
	{
		_cueLeft--;
		FinishedInShots++;
		_textCueLeft.text = "Cue Left:" + _cueLeft.ToString();
	}
	
	public int GetCueLeft(){
		return _cueLeft;
	}
	
	public int GetLevel(){
		return m_currentLevel;
	}
	
	public void SetNextLevel(int nextLevel)
	{	
		string fullStage = PlayerPrefs.GetString ("Selected_Stage_Level");
		string[] x = fullStage.Split('_');
		int stage = int.Parse(x[0]);	
		
		// Example: key "2_3" becomes "2_4", and on a last level it becomes "3_1". The nextLevel
		// argument is replaced by the level parsed from the key.
		if(_level[m_currentLevel]._isLastLevel)
		{
			stage++;
			PlayerPrefs.SetString ("Selected_Stage_Level",stage.ToString ()+"_1");
		}
		else
		{
			nextLevel = int.Parse(x[1]);		
			PlayerPrefs.SetString ("Selected_Stage_Level",stage.ToString ()+"_"+(nextLevel+1).ToString());
		}
		Debug.Log(_stage.ToString()+"_Level_"+(m_currentLevel+2).ToString()+"_Lock");
	}
	
	public void SetSameLevel(int m_sameLevel)
	{
		m_currentLevel = m_sameLevel;
	}
	
	public void CheckForStar()
	{
		string fullStage = PlayerPrefs.GetString ("Selected_Stage_Level");
		string[] x = fullStage.Split('_');
		int level = int.Parse(x[1]);
		
		// Fewer shots earn more stars. Example: with _shotsFor1Star 6 and _shotsFor2Star 4, 6
		// shots give 1 star, 5 give 2 and 3 give 3.
		if(FinishedInShots >= _level[m_currentLevel]._shotsFor1Star)
		{
			_getStars = 1;
			PlayerPrefs.SetInt("Stage_"+_stage.ToString()+"Level_"+level.ToString()+"_stars",1);
		}
		else if(FinishedInShots >= _level[m_currentLevel]._shotsFor2Star  && FinishedInShots < _level[m_currentLevel]._shotsFor1Star)
		{
			_getStars = 2;
			PlayerPrefs.SetInt("Stage_"+_stage.ToString()+"Level_"+level.ToString()+"_stars",2);
		}
		else if(FinishedInShots <= _level[m_currentLevel]._shotsFor3Star  || FinishedInShots < _level[m_currentLevel]._shotsFor2Star)
		{
			_getStars = 3;
			PlayerPrefs.SetInt("Stage_"+_stage.ToString()+"Level_"+level.ToString()+"_stars",3);
		}
		
		int stage = _stage;
		
		// Unlocks the following level, e.g. finishing "2_3" sets "2_Level_4_Lock" to 1; after a
		// last level it unlocks level 1 of the next stage.
		if(_level[m_currentLevel]._isLastLevel)
		{
			stage++;
			PlayerPrefs.SetInt(stage.ToString()+"_Level_1_Lock",1);
		}
		else
		{
			int nextLevel = int.Parse(x[1])+1;
			PlayerPrefs.SetInt(_stage.ToString()+"_Level_"+nextLevel.ToString()+"_Lock",1);
		}
		
	}
}
