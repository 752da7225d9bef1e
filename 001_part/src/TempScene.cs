using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;
using System.Net.Sockets;

[System.Serializable]
public class TempScene : MonoBehaviour {
	
	public Texture loadImage;
	private int startTime;
	
	public TempScene() {
	}
	
	public virtual void Start () {
		startTime = ((int)(Time.time));
	}
	
	public virtual void Update () {
		// startTime is truncated to whole seconds, so the 0.2 second wait can already be over on
		// the first frame.
		if(((Time.time - startTime) >= 0.2f)) {
			Application.LoadLevel(PlayerPrefs.GetInt("LevelToLoad"));
		}
	}
	
	public virtual void Main () {
	}
	
}
