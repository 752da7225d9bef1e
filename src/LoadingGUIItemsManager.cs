/*
 * Sets the userCamera music to 0 when the saved MusicVolume is 0 (or unset) and to 1 otherwise,
 * then loads MainScreen after the entry animation.
 */
using UnityEngine;

public class LoadingGUIItemsManager : GUIItemsManager 
{
	private static bool AdsLoaded = false;
	void Awake ()
	{
		AudioSource _backgroundsound = GameObject.Find("userCamera").GetComponent<AudioSource>();
		if (PlayerPrefs.GetFloat("MusicVolume") == 0)
			_backgroundsound.volume = 0;
		else 
			_backgroundsound.volume = 1;
	}

	void Start ()
	{
		Init();
	}
	
	public override void OnEntryAnimationCompleted ()
	{
		_screenManager.LoadScreen ("MainScreen");
	}
	public override void OnExitAnimationCompleted ()
	{
	}


}
