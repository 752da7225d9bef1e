/*
 * Moves a texture toward destRect at 600 reference units per second in a 1024x768 space, waits two
 * seconds once there, then targets removeRect. When it reaches removeRect, OnGUI spawns
 * onRemoveLoad if set and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AnimatedMessage : MonoBehaviour
{
	public Texture messageImage;
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	
	float width=0;
	float height=0;
	public GameObject onRemoveLoad;
	[ExecuteInEditMode]
	public virtual void Start ()
	{
		width=Screen.width/1024.0f;
		height=Screen.height/768.0f;
	}
	public virtual void Update ()
	{
		// A new coroutine starts every frame; each one takes a single step or, once arrived, waits
		// and then retargets.
		StartCoroutine_Auto(MoveMaessage());
	}
	public virtual void OnGUI ()
	{
		Rect _rect=GetRect();
		
		GUI.DrawTexture(_rect,messageImage);
		// Exact equality is reached because MoveTowards lands on the target instead of
		// overshooting.
		if(rect==removeRect)
		{
			if(onRemoveLoad!=null)
				Instantiate(onRemoveLoad,Vector3.zero,Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
	public virtual IEnumerator  MoveMaessage ()
	{
		if(rect!=destRect)
			{
				rect.x=Mathf.MoveTowards(rect.x,destRect.x,600*Time.deltaTime);
				rect.y=Mathf.MoveTowards(rect.y,destRect.y,600*Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			else
			{
			yield return new WaitForSeconds(2);
			destRect=removeRect;
			}
		
	}
	public virtual Rect  GetRect ()
	{
		Rect _rect= new Rect(rect.x*width,rect.y*height,rect.width*width,rect.height*height);
		return _rect;
	}

}
