using UnityEngine;
using System.Collections;

/// <summary>
/// Letterboxes or pillarboxes this camera so the drawn area keeps the _RequiredRatio width to
/// height ratio, and redoes it whenever the window size changes.
/// </summary>
public class AdjustCameraViewPort : MonoBehaviour {


	/**
	 *provide the required ratio respective of width and height.
	 * eg x 16 & y 9 for 16:9,4:3 for 4:3 etc
	 */
	public Vector2 _RequiredRatio = new Vector2 (4f, 3f);


	private Camera mCamera;//camera which needs to get manipulated.
	private Rect mOriginalViewRect = new Rect (0f, 0f, 1f, 1f);//to store the original viewport rect
	private float mfRequiredRatio = 0.75f;//stores the ratio of required width and height
	private bool mbShowingEmptyScreen = false;//to check whether the screen is showing off grey area.


	//switch between full screen and window mode
	private bool isFullScreenMode = false;//to track whether we are in full screen mode of game.

	//screen width and height information to track down changes in window size when a user resizes the game window
	private int mCurScreenHeight = 768;
	private int mCurScreenWidth = 1024;

	/// <summary>
	/// Holds the last instance whose Start has run; it stays null before that.
	/// </summary>
	public static AdjustCameraViewPort instance;
	private void Start()
	{
		instance = this;
		mCamera = GetComponent<Camera>();//get the camera
		//store the required ration
		mfRequiredRatio = _RequiredRatio.x / _RequiredRatio.y;

		//store the original viewport rect
		mOriginalViewRect = mCamera.rect;

		//store the screen height and width.
		mCurScreenHeight = Screen.height;
		mCurScreenWidth = Screen.width;

		// The first resize runs only after the current frame ends, not inside Start.
		StartCoroutine (Delay ());
	}

	IEnumerator Delay()
	{
		yield return new WaitForEndOfFrame ();
		ScreenResize ();
	}

	private void Update()
	{
		/**
		 *below code is to take care of full screen mode
		 * check https://forum.unity3d.com/threads/unity-mouse-coordinates-to-camera-viewport-coordinates-when-fullscreen.169687/ 
		 * for further info
		 */ 
		//check whether we are in fullscreen or in window mode.
		if(!isFullScreenMode && Screen.fullScreen)
		{
			//resolution change
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);

			//set the switch true.
			isFullScreenMode = true;
		}
		//otherwise check whether window mode has been switched to and its our last known state is full screen mode
		else if(!Screen.fullScreen && isFullScreenMode)
		{
			//resolution change
			Screen.SetResolution(mCurScreenWidth, mCurScreenHeight, false);

			//set the switch false
			isFullScreenMode = false;
		}

		/**
		 *below code is to adjust the widow to change in position and size by user while running game in window mode
		 */ 
		//check whether size of the screen has been changed.
		if(mCurScreenWidth != Screen.width || mCurScreenHeight != Screen.height)
		{
			//store the new values.
			mCurScreenWidth = Screen.width;
			mCurScreenHeight = Screen.height;

			// A resize runs only when the size differs from the last stored size, not every frame.
			ScreenResize();
		}
	}

	/**
	 * method to adjust viewport rect of camera according to required ratio.
	 */ 
	private void ScreenResize()
	{
		//check whether screen should adjust for landscape or portrait mode.
		if(mfRequiredRatio >= 1f)//acts as a landscape game
			AdjustForLandscapeGame();
		else//acts as a portrait game
			AdjustForPortraitGame();
	}

	/**
	 * method to make corrections to camera view for portrait game
	 */ 
	private void AdjustForPortraitGame()
	{
		//boolean to track whether we are good or we need to fix the viewport
		bool bFixViewPortRequired = false;

		//check whether width is less than height
		if(Screen.width < Screen.height)//portrait
			bFixViewPortRequired = true;

		//check whether current ratio is more than required ratio
		float mCurrentRatio = (float)Screen.width/ (float)Screen.height;
		// A screen wider than the required ratio always takes the pillarbox branch below.
		if(mCurrentRatio > mfRequiredRatio)
			bFixViewPortRequired = false;

		//we need to fix the viewport
		if(bFixViewPortRequired)
		{
			//calculate width
			float fWidth = Screen.width/ mfRequiredRatio;
			//calculate height
			float fHeight = fWidth/ (Screen.height);

			//calculate the height of our viewpost as a fraction of screen height
			float fYViewPortExtent = fHeight * mOriginalViewRect.height;
			// The original rect is scaled into the reduced band, so a camera that did not fill the
			// screen keeps its relative place inside it.
			mCamera.rect = new Rect(mOriginalViewRect.x,
				((1f - fHeight) / 2f) + (mOriginalViewRect.y * fHeight),
				mOriginalViewRect.width, 
				fYViewPortExtent);
		}
		else
		{
			//calculate height
			float fHeight = Screen.height* mfRequiredRatio;
			//calculate width
			float fWidth = fHeight/ (Screen.width);
			//calculate the width of our viewpost as a fraction of screen width
			float fXViewPortExtent = fWidth * mOriginalViewRect.width;

			mCamera.rect = new Rect(((1f - fWidth) / 2f) + (mOriginalViewRect.x * fWidth),
				mOriginalViewRect.y,
				fXViewPortExtent, 
				mOriginalViewRect.height);
		}
	}


	/**
	 * method to adjust viewport rect of camera according to given required ratio of width and height
	 */ 
	private void AdjustForLandscapeGame()
	{
		//boolean to track whether we are good or we need to fix the viewport
		bool bFixViewPortRequired = false;

		//check whether width is less than height
		if(Screen.width < Screen.height)//portrait
			bFixViewPortRequired = true;

		//check whether current ratio is less than required ratio
		float mCurrentRatio = (float)Screen.width/ (float)Screen.height;
		// A screen narrower than the ratio keeps full width and gets bars above and below. E.g.
		// 800x800 at 4:3 gives 800/1.333 = 600 px, 600/800 = 0.75 of the height, so y starts at
		// 0.125.
		if(mCurrentRatio < mfRequiredRatio)
			bFixViewPortRequired = true;

		//we need to fix the viewport
		if(bFixViewPortRequired)
		{
			//calculate width
			float fWidth = Screen.width/ mfRequiredRatio;
			//calculate height
			float fHeight = fWidth/ (Screen.height);

			//calculate the height of our viewpost as a fraction of screen height
			float fYViewPortExtent = fHeight * mOriginalViewRect.height;
			// The band's offset and height are both scaled by fHeight so the original rect's y and
			// height map into it.
			mCamera.rect = new Rect(mOriginalViewRect.x,
				((1f - fHeight) / 2f) + (mOriginalViewRect.y * fHeight),
				mOriginalViewRect.width, 
				fYViewPortExtent);
		}
		else
		{
			//calculate height
			float fHeight = Screen.height* mfRequiredRatio;
			//calculate width
			float fWidth = fHeight/ (Screen.width);
			//calculate the width of our viewpost as a fraction of screen width
			float fXViewPortExtent = fWidth * mOriginalViewRect.width;

			// A wider screen keeps full height and gets bars left and right. E.g. 1920x1080 at 4:3
			// gives 1080*1.333 = 1440 px, 1440/1920 = 0.75 of the width, so x starts at 0.125.
			mCamera.rect = new Rect(((1f - fWidth) / 2f) + (mOriginalViewRect.x * fWidth),
				mOriginalViewRect.y,
				fXViewPortExtent, 
				mOriginalViewRect.height);
		}
	}

}
