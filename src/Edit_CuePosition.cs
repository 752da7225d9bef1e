using UnityEngine;

[ExecuteInEditMode]
public class Edit_CuePosition : MonoBehaviour
{
	public int _saveAtIndex;
	public bool _saveCuePosition;
	public Transform _cueBall;
	public LevelManager _levelManager;
	
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs in the editor: ticking the flag copies the cue ball position into the chosen level
		// once.
		if(_saveCuePosition == true)
		{
			_levelManager._level[_saveAtIndex]._cuePosition = _cueBall.position;
			
			_saveCuePosition = false;
		}
	}
}
