/*
 * Shows the stars and lock state of a level button. SetStarsOnLevel lights as many star textures
 * as the saved count and dims the rest of the three. It then calls SetLock, which picks the lock
 * overlay and the button's hover, selected and disabled textures.
 */
using UnityEngine;

public class SetStars : MonoBehaviour 
{
	public Texture _enableStar;
	public Texture _disableStar;
	
	public Texture2D _hoverOnLockImage;
	public Texture2D _hoverUnlockImage;
	
	public Texture2D _lockImage;
	public Texture2D _alphaImage;
	
	public GUITexture[] _stars;
	
	public GUITexture _lockGUITexture;
	
	public GUIItemButton _myLevelButton;
	
	void Start () 
	{	
	}
	
	public void SetStarsOnLevel(int stage)
	{
		// The key joins stage+1 with this object's name, e.g. stage 0 and "Level_3" give
		// "Stage_1Level_3_stars". _stars needs at least three entries, and a count of 3 leaves all
		// of them lit.
		int noStar = PlayerPrefs.GetInt("Stage_"+(stage+1)+"" + this.gameObject.name + "_stars");
		
		for (int i=0; i < noStar; i++)
		{
			_stars[i].texture = _enableStar;
		}
		
		if(noStar == 0)
		{
			_stars[0].texture = _disableStar; 
			_stars[1].texture = _disableStar; 
			_stars[2].texture = _disableStar; 
		}
		else if(noStar == 1)
		{
			_stars[1].texture = _disableStar; 
			_stars[2].texture = _disableStar; 
		}
		else if(noStar == 2)
		{
			_stars[2].texture = _disableStar; 
		}
		
		SetLock(stage);
	}
	
	public void SetLock(int stage)
	{
		// A missing key reads as 0, so a level stays locked until its key is set nonzero.
		if(PlayerPrefs.GetInt((stage+1)+"_"+this.gameObject.name+"_Lock") == 0)
		{
			_lockGUITexture.texture = _lockImage;
			_myLevelButton._texHoverState 	= _hoverOnLockImage;
			_myLevelButton._texSelectedState 	= _hoverOnLockImage;
			_myLevelButton._texDisabledState 	= _hoverOnLockImage;
		}
		else
		{
			_lockGUITexture.texture = _alphaImage;
			_myLevelButton._texHoverState 	= _hoverUnlockImage;
			_myLevelButton._texSelectedState 	= _hoverUnlockImage;
			_myLevelButton._texDisabledState 	= _hoverUnlockImage;
		}
	}
}
