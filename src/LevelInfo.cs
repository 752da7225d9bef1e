using UnityEngine;

/// <summary>
/// Serializable so each level's settings are shown and saved in the inspector inside LevelManager's
/// level list.
/// </summary>
[System.Serializable]
public class LevelInfo
{
	/// <summary>
	/// Name of the level;
	/// </summary>
	public string _name;
	
	/// <summary>
	/// The balls.
	/// </summary>
	public GameObject _balls;
	
	/// <summary>
	/// The que position info.
	/// </summary>
	public Vector3 _cuePosition;
	
	/// <summary>
	/// The balls to sink.
	/// </summary>
	public int _ballsToSink;
	
	/// <summary>
	/// The shots limit.
	/// </summary>
	public int _shotsLimit;
	
	/// <summary>
	/// Is the level time based.
	/// </summary>
	public bool _isTimeBased;
	
	/// <summary>
	/// Is last level.
	/// </summary>
	public bool _isLastLevel;
	
	/// <summary>
	/// The time limit.
	/// </summary>
	public float _timeLimit;
	
	/// <summary>
	/// Shot counts tied to each star rating.
	/// </summary>
	public int _shotsFor3Star;
	public int _shotsFor2Star;
	public int _shotsFor1Star;
}
