/*
 * Slides an achievement label and its background from their start rects to on-screen targets,
 * holds them about two seconds, then retargets both to their remove rects and destroys the object
 * once removeTime seconds have passed since that switch. Rects are in a 768x576 reference space.
 * Awake captures the screen size and Start turns it into per-axis scale factors, so Start must run
 * before OnGUI draws anything.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievmentMessages : MonoBehaviour
{
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	public string textToShow;
	public bool toRemove;
	public Texture bgImage;
	public Rect bgRect;
	public Rect bgDestRect;
	public Rect bgremoveRect;
	int loadTime;
	public int removeTime;
	int displayTime;
	public GUIStyle style;
	public GUIStyle style2;

	float width=0;
	float height=0;
	
	public virtual void Awake()
	{
		width=Screen.width;
		height=Screen.height;
	}
	
	public virtual void Start ()
	{
		// Divides the screen size captured in Awake by the 768x576 reference; e.g. a
		// 1536-pixel-wide screen gives width=2.
		width=width/768.0f;
		height=height/576.0f;
		// The font scales by screen width against a 480-pixel reference, apart from the rect
		// scale.
		style.fontSize=(int)(style.fontSize*(Screen.width/480.0f));
		
	}

	
	public virtual void OnGUI ()
	{
		rect.x=Mathf.MoveTowards(rect.x,destRect.x,300*Time.deltaTime);
		rect.y=Mathf.MoveTowards(rect.y,destRect.y,300*Time.deltaTime);
		bgRect.x=Mathf.MoveTowards(bgRect.x,bgDestRect.x,300*Time.deltaTime);
		bgRect.y=Mathf.MoveTowards(bgRect.y,bgDestRect.y,300*Time.deltaTime);
		// Only the text rect's arrival starts the hold timer; the background may still be moving.
		if(rect==destRect)
		{
			// displayTime and loadTime use 0 to mean not yet set, and hold whole seconds.
			if(displayTime==0)
			{
				displayTime=(int)Time.time;
			}
			if(Time.time-displayTime>=2)
			{
				if(loadTime==0)
				{
					loadTime=(int)Time.time;
					
					destRect=removeRect;
					bgDestRect=bgremoveRect;
				}
				
			}
			
		}
		// Before loadTime is set this compares against 0, so destruction still waits until
		// destRect equals removeRect.
		if(Time.time-loadTime>=removeTime)
		{
			if(destRect==removeRect)
			{
				if(bgDestRect==bgremoveRect)
				{
					Destroy(this.gameObject);
				}
			}
		}
				
		GUI.DrawTexture(BgRect(),bgImage);
		GUI.Label(RectToDraw(),textToShow,style);
	}
	public virtual Rect  RectToDraw ()
	{
		Rect _rect= new Rect(rect.x*width,rect.y*height,rect.width*width,rect.height*height);
		return _rect;
	}
	public virtual Rect  BgRect ()
	{
		Rect _rect= new Rect(bgRect.x*width,bgRect.y*height,bgRect.width*width,bgRect.height*height);
		return _rect;
	}

}
