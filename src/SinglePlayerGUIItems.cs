/*
 * A serializable record for one animated GUI element: its images, its current, target and exit
 * rects, its animation settings, and nested child items that UnPauseItems draws relative to it.
 */
using System;
using UnityEngine;

[Serializable]
public class SinglePlayerGUIItems
{
	
	public Texture normalImage;
	public Texture onPressImage; 
	public Texture imageToDraw;
	
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	
	public bool isCircle;
	public string itemName; 
	public int type;
	public int animationType;
	public	bool toBeRemove;
	public bool isMoving;
	public int animationSpeed;
	public int rotationDirection;
	
	public SinglePlayerGUIItems[] _arrGUIChildItems;

	public Texture[] charImage;
	
	public SinglePlayerGUIItems()
	{
		// Items start out moving, so they ignore presses until OnGUI sees them reach destRect.
		isMoving=true;
		animationSpeed=10;
		
	
	}
	
}
