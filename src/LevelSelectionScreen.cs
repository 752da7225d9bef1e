/*
 * Pages through stages of level buttons: the stage index comes from PlayerPrefs, every SetStars
 * entry is refreshed for the shown stage, and the arrow buttons step the index within 0 to
 * _totalStages - 1. Picking an unlocked level button saves its "stage_level" key and opens
 * InitialScreen; Home and back go to Supplies or MainScreen depending on _isFormSupply.
 */
using UnityEngine;

public class LevelSelectionScreen : GUIItemsManager 
{
	public SetStars[] _setStars;
	public int _currentStage;
	public int _totalStages;
	public bool _isFormSupply = false;

	public GUIText _levelPageText;
	public GUIText _samleChampionText;

	//used in left right rotation button
	public Texture2D _alphaImage;
	public Texture2D _nextImage;
	public Texture2D _previousImage;
	public Texture2D[] _levelBGImages;
	public GUITexture _nextButtonImage;
	public GUITexture _previousButtonImage;
	public GUITexture _levelsBG;
	public GUIItemButton _nextButton;
	public GUIItemButton _previousButton;

	void Start () 
	{
		Init();
		
		// An unset Stage_Index reads as 0, the first stage.
		_currentStage = PlayerPrefs.GetInt("Stage_Index");


		//this is for testing purpose
		PlayerPrefs.SetInt("1_Level_1_Lock", 1);
		SetNextStage(_currentStage);
		
		_levelPageText.text = (_currentStage +1).ToString () + "/" + _totalStages.ToString ();
		SetLeftRightButtons();

	}
	
	public override void OnSelectedEvent (GUIItem item) 
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
		{
			if(item.name == "Next")
			{
				// At the last stage the index stays put, but the labels and buttons are still
				// refreshed.
				if (_currentStage < _totalStages-1)
				{
					_currentStage++;
				}

				SetNextStage (_currentStage);
				Debug.Log (_currentStage);
				_levelPageText.text = (_currentStage +1).ToString () + "/" + _totalStages.ToString ();
				SetLeftRightButtons();

				// _levelBGImages needs at least _totalStages entries, since it is indexed by the
				// stage.
				_levelsBG.texture = _levelBGImages[_currentStage];

				
			}
			else if(item.name == "Prvs")
			{
				if (_currentStage > 0)
				{
					_currentStage--;
				}
			
				SetPreviousStage(_currentStage);
				_levelPageText.text = (_currentStage +1).ToString () + "/" + _totalStages.ToString ();
				SetLeftRightButtons();

				_levelsBG.texture = _levelBGImages[_currentStage];
			}
			else if(item.name == "Home")
			{
				if (_isFormSupply)
					_screenManager.LoadScreen("Supplies");
				else
					_screenManager.LoadScreen("MainScreen");
			}
			else if(item.name == "GoToSupplies")
			{
				_screenManager.LoadScreen("Supplies");
			}
			else
			{
				// Buttons are matched by name "Level_1" up to "Level_N" for N SetStars entries;
				// e.g. stage index 0 and Level_3 checks key "1_Level_3_Lock" and, if it is 1,
				// saves "1_3". Locked levels do nothing.
				for (int i=0; i< _setStars.Length; i++)
				{
					if (item.name == "Level_" + (i+1).ToString())
					{
						if (PlayerPrefs.GetInt ((_currentStage + 1).ToString () + "_Level_" + (i+1).ToString () + "_Lock") == 1)
						{
							PlayerPrefs.SetString("Selected_Stage_Level", (_currentStage+1).ToString () + "_" + (i+1).ToString ());
							_screenManager.LoadScreen("InitialScreen");
							break;
						}
					}
				}
			}
		}
	}

	public override void OnBackButton ()
	{
		if(_isFormSupply)
			_screenManager.LoadScreen("Supplies");
		else
			_screenManager.LoadScreen("MainScreen");
	}

	/// <summary>
	/// Both this and SetPreviousStage pass the stage index to every SetStars entry.
	/// </summary>
	private void SetNextStage( int m_stage)
	{
		for (int i=0; i<_setStars.Length; i++)
		{
			_setStars[i].SetStarsOnLevel(m_stage);
		}
	}

	private void SetPreviousStage(int m_stage)
	{
		for (int i=0; i < _setStars.Length; i++)
		{
			_setStars[i].SetStarsOnLevel (m_stage);
		}
	}

	/// <summary>
	/// At either end the arrow's textures become _alphaImage so it looks hidden; clicks there still
	/// reach OnSelectedEvent, where the index is clamped.
	/// </summary>
	private void SetLeftRightButtons ()
	{
		if (_currentStage == _totalStages -1)
		{
			_nextButton._texNormalState = _alphaImage;
			_nextButton._texDisabledState = _alphaImage;
			_nextButton._texSelectedState = _alphaImage;
			_nextButton._texHoverState = _alphaImage;
			_nextButtonImage.texture = _alphaImage;
		}
		
		else 
		{
			_nextButton._texNormalState = _nextImage;
			_nextButton._texDisabledState = _nextImage;
			_nextButton._texSelectedState = _nextImage;
			_nextButton._texHoverState = _nextImage;
			_nextButtonImage.texture = _nextImage;
		}
		
		if (_currentStage == 0)
		{
			_previousButton._texNormalState = _alphaImage;
			_previousButton._texDisabledState = _alphaImage;
			_previousButton._texSelectedState = _alphaImage;
			_previousButton._texHoverState = _alphaImage;
			_previousButtonImage.texture = _alphaImage;
		}
		
		else 
		{
			_previousButton._texNormalState = _previousImage;
			_previousButton._texDisabledState = _previousImage;
			_previousButton._texSelectedState = _previousImage;
			_previousButton._texHoverState = _previousImage;
			_previousButtonImage.texture = _previousImage;
		}
		
		_samleChampionText.text ="Sample Champion Set " + (_currentStage +1).ToString ();
	}

}
