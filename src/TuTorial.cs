/*
 * Draws a scaled hand hint that slides to its target, then on to its remove position, and destroys
 * itself once removeTime has passed and it rests. The clone named RightToLeftHand moves on x;
 * others move on y.
 */
using System;
using UnityEngine;

[Serializable]
public class TuTorial : MonoBehaviour
{
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	public Texture hand;
	public float removeTime;
	int loadTime;

	float width=0;
	float height=0;
	public GameObject loadAnother;
	public virtual void Awake()
	{
		width=Screen.width;
		height=Screen.height;
	}
	
	public virtual void Start ()
	{
		width=width/768.0f;
		height=height/576.0f;
		loadTime=(int)Time.time;
		if(loadAnother)
		{
			// This clone spawns loadAnother when it is destroyed instead of at start.
			if(this.gameObject.name!="RightToLeftHand(Clone)")
				Instantiate(loadAnother,Vector3.zero,Quaternion.identity);
		}
	}
	
	public virtual void Update ()
	{
		if(this.gameObject.name=="RightToLeftHand(Clone)")
		{
			rect.x=Mathf.MoveTowards(rect.x,destRect.x,200*Time.deltaTime);
			if(rect.x==destRect.x)
			{
				// On arrival the target switches to the remove position, so the hand slides on
				// out.
				destRect.x=removeRect.x;
			}
			// loadTime is truncated to whole seconds, so the wait can end up to a second early.
			if(Time.time-loadTime>=removeTime)
			{
				if(rect.x==destRect.x)
				{
					if(this.gameObject.name=="RightToLeftHand(Clone)")
					{
						if(loadAnother)
							Instantiate(loadAnother,Vector3.zero,Quaternion.identity);
					}

					Destroy(this.gameObject);
				}
			}
			
		}
		else
		{
			
			rect.y=Mathf.MoveTowards(rect.y,destRect.y,200*Time.deltaTime);
			if(rect.y==destRect.y)
			{
				destRect.y=removeRect.y;
			}
			if(Time.time-loadTime>=removeTime)
			{
				if(rect.y==destRect.y)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.DrawTexture(RectToDraw(),hand);
	}
	
	public virtual Rect  RectToDraw ()
	{
		Rect _rect= new Rect(rect.x*width,rect.y*height,rect.width*width,rect.height*height);
		return _rect;
	}
}
