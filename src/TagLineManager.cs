/*
 * Shows one randomly chosen tag line and its author as GUI labels, and sets a texture from the
 * saved "myChar" preference. Start scales fonts and both rects to the screen and picks the
 * category and line that OnGUI then draws on every pass.
 */
using UnityEngine;


[System.Serializable]
public class Category{	
	public string _name;
	public _Lines[] _lines;
}

[System.Serializable]
public class _Lines{
	public string _tagLine;
	public string _author;
}
public class TagLineManager : MonoBehaviour {

	public enum _orientation{
		POTRAITE,
		LANDSCAPE
	}

	public Category[] _catogoriesForTagLine;

	public Rect _rect;
	public Rect _authorRect;

	public GUIStyle _style;
	public GUIStyle _authorStyle;
	public _orientation _deviceOrientation;
	public float _widthFactor;
	public float _heightFactor;

	private int _randomCatagory;
	private int _randomCatagotyLine;

	public GUITexture _guiTexture;
	public Texture[] _texture;
	

	// Use this for initialization
	void Start () {

		// Landscape derives the factors from a 770 by 578 layout, e.g. a 1540-wide screen gives 2;
		// portrait keeps the inspector values.
		if(_deviceOrientation == TagLineManager._orientation.LANDSCAPE){
			_widthFactor = Screen.width / 770f;
			_heightFactor = Screen.height / 578f;
		}

		_style.fontSize = (int)(_style.fontSize * _widthFactor);
		_authorStyle.fontSize = (int)(_authorStyle.fontSize * _widthFactor);


		// Y counts up from the screen bottom: y 100, factor 1, height 600 puts the label top at
		// 500.
		_rect = new Rect ( _rect.x * _widthFactor , Screen.height - _rect.y * _heightFactor , _rect.width * _widthFactor , _rect.height * _heightFactor );
		_authorRect = new Rect ( _authorRect.x * _widthFactor , Screen.height - _authorRect.y * _heightFactor , _authorRect.width * _widthFactor , _authorRect.height * _heightFactor );
       int randomnumber = Random.Range(0,10);
		// Integer Random.Range excludes 10, so 0–5 pick category 0, 7–8 category 1, and 6 or 9
		// category 2.
		if (randomnumber<=5) {
			_randomCatagory = 0;
		} else if (randomnumber>6 && randomnumber<=8){
			_randomCatagory = 1;
		} else {
			_randomCatagory = 2;
		}
		_randomCatagotyLine = Random.Range(0,_catogoriesForTagLine[_randomCatagory]._lines.Length);

		_guiTexture.texture = _texture[PlayerPrefs.GetInt("myChar")];
	}

	void OnGUI(){
		GUI.Label (_rect,_catogoriesForTagLine[_randomCatagory]._lines[_randomCatagotyLine]._tagLine,_style);
		GUI.Label (_authorRect,_catogoriesForTagLine[_randomCatagory]._lines[_randomCatagotyLine]._author,_authorStyle);
	}
}
