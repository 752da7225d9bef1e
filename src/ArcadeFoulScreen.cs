/*
 * Counts elapsed frame time and, after _finishDelay seconds, loads LevelFailedScreen; the flag
 * blocks repeat loads on later frames.
 */
using UnityEngine;

public class ArcadeFoulScreen : GUIItemsManager 
{
	public float _finishDelay = 1.0f;
	private float _loadTime;

	public bool _isFailedScreenCalled;
	void Start () 
	{
		Init ();

	}

	void Update()
	{
		_loadTime += Time.deltaTime;
		if (_loadTime >= _finishDelay && !_isFailedScreenCalled)
		{
			_isFailedScreenCalled = true;
			_screenManager.LoadScreen("LevelFailedScreen");
		}
	}
}
