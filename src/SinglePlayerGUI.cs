/*
 * Draws the first pause texture on every GUI pass, using a rect laid out for a 1024x768 screen and
 * scaled to the real one.
 */
using UnityEngine;
using System;
[System.Serializable]
public class SinglePlayerGUI : MonoBehaviour {
	public Texture[] pause;
	public Rect[] pauseRect;
	private int pauseIndex;
	private float heightfactor;
	private float widthfactor;
	
	public virtual void Start () {
		widthfactor = (((float)Screen.width) / 1024);
		heightfactor = (((float)Screen.height) / 768);
	}
	
	public virtual void OnGUI () {
		this.DrawPauseCameraBall();
	}
	
	public virtual void DrawPauseCameraBall () {
		Rect rect;
		rect = this.GetRelativeRect(pauseRect[0]);
		GUI.DrawTexture(rect, pause[0]);
	}
	
	public virtual Rect GetRelativeRect (Rect rect) {
		// y counts up from the bottom edge: on a 2048x1536 screen, rect.y 100 becomes 1536 - 200 =
		// 1336.
		return (new Rect((rect.x * widthfactor), (Screen.height - (rect.y * heightfactor)), (rect.width * widthfactor), (rect.height * heightfactor)));
	}
	
}
