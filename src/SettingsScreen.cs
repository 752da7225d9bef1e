/*
 * Settings menu. Each press is matched by item name and writes a PlayerPrefs key. Music changes
 * also set the userCamera AudioSource volume at once, while sound, tutorial and guideline choices
 * are only stored. When a saved value is 0, Start renames the music or sound toggle to its _Off
 * name and shows the off image, so the name at press time decides which branch runs.
 */
using UnityEngine;

public class SettingsScreen : GUIItemsManager 
{
	public GUITexture 	_guidlinesOn_Off;
	public Texture 		_onImage;
	public Texture 		_offImage;
	
	AudioSource _gameMusic 	= null;
	
	public GameObject _soundToggle;
	public GameObject _musicToggle;
	
	// Use this for initialization
	void Start () 
	{
		Init();
		
		_gameMusic = GameObject.Find("userCamera").GetComponent<AudioSource>();
		if (PlayerPrefs.GetFloat("MusicVolume") == 0) 
		{
			_musicToggle.name = "Music_Off";
			_musicToggle.guiTexture.texture = _offImage;
		}
		
		if (PlayerPrefs.GetFloat("gameSound") == 0) 
		{
			_soundToggle.name = "Sound_Off";
			_soundToggle.guiTexture.texture = _offImage;
		}
	}
	
	public override void OnSelectedEvent( GUIItem item )
	{
		Debug.Log(item.name);
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if( item.name == "Home" ) 
			{
				_screenManager.LoadScreen("MainScreen");
			}
			else if(item.name == "Tutorial_On" || item.name == "Tutorial_Off")
			{
				if(item.name == "Tutorial_On")
				{
					PlayerPrefs.SetInt("TopToDownAn",0);
					PlayerPrefs.SetInt("HrtuteShow",0);
				}
				else if(item.name == "Tutorial_Off")
				{
					PlayerPrefs.SetInt("TopToDownAn",1);
					PlayerPrefs.SetInt("HrtuteShow",1);
				}
			}
			else if(item.name == "Music_On")
			{
				// Only 0f and 1f are written here, and MainScreen mutes only on an exact 0.
				PlayerPrefs.SetFloat("MusicVolume",1f);
				_gameMusic.volume = 1f;
			}
			else if(item.name == "Music_Off")
			{
				PlayerPrefs.SetFloat("MusicVolume",0f);
				_gameMusic.volume = 0f;
			}
			else if(item.name == "Sound_On")
			{
				PlayerPrefs.SetFloat("gameSound",1f);
			}
			else if(item.name == "Sound_Off")
			{
				PlayerPrefs.SetFloat("gameSound",0f);
			}
			else if(item.name == "Guide_On")
			{
				// 2 means on and 1 off, matching the 2 MainScreen seeds on first run.
				PlayerPrefs.SetInt("GuideLines",2);
			}
			else if(item.name == "Guide_Off")
			{
				PlayerPrefs.SetInt("GuideLines",1);
			}
		}
	}
	
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("MainScreen");
	}
	
}
