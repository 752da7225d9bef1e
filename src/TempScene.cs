/*
 * Waits 0.2 seconds after Start, then loads the scene whose build index is stored under
 * "LevelToLoad" in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;
using System.Net.Sockets;

[System.Serializable]
public class TempScene : MonoBehaviour {
	
	public Texture loadImage;
	private float startTime;
	
	public virtual void Start () {
		startTime = Time.time;
	}
	
	public virtual void Update () {
		if(((Time.time - startTime) >= 0.2f)) {
			// If "LevelToLoad" was never set, GetInt returns 0, so the first scene in the build is
			// loaded.
			Application.LoadLevel(PlayerPrefs.GetInt("LevelToLoad"));
		}
	}
	
}
