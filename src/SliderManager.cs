/*
 * Drag slider built from GUITexture items that keeps a 0–1 value in PlayerPrefs under _key. The
 * tab's x is a screen fraction clamped to the tab range, and SetWidth turns it into the filled
 * bar's pixel width.
 */
using UnityEngine;

public class SliderManager : MonoBehaviour
{
    public GUITexture _sliderBG,_sliderTab,_filledBar;
	public bool _enableFilling;
	public float _tabMinimumPosition,_tabMaximumPosition;
	public float _minimumValue,_maximumValue;
	public string _key;
	private float m_width;
	private Rect m_filledRect;
	
	// Use this for initialization
	void Start ()
	{
		// On the first run "Load_xTime" is still 0, so the value is seeded with 0.78 once.
		if(PlayerPrefs.GetInt("Load_xTime") == 0)
		{
			PlayerPrefs.SetFloat(_key,0.78f);
			PlayerPrefs.SetInt("Load_xTime",1);
		}
		// Maps the stored value into the tab range: with min 0.2 and max 0.8, 0.78 gives 0.2 +
		// 0.78 × 0.6 = 0.668.
		SetWidth(_tabMinimumPosition+PlayerPrefs.GetFloat(_key)*(_tabMaximumPosition-_tabMinimumPosition));
	}
	
	// Update is called once per frame
	void Update ()
    {
		_sliderTab.transform.position = new Vector3(Mathf.Clamp(_sliderTab.transform.position.x,_tabMinimumPosition,_tabMaximumPosition),_sliderTab.transform.position.y,_sliderTab.transform.position.z);
		
		// A drag only starts when the press lands on the background.
		if(_enableFilling == false && Input.GetMouseButtonDown(0))
		{
			if(_sliderBG.HitTest(Input.mousePosition))
			{
				_enableFilling = true;
			}
        }
		if(Input.GetMouseButtonUp(0))
		{
			_enableFilling = false;
			// The raw x written here is replaced at once by the normalised value: x 0.35 in range
			// 0.2–0.8 stores 0.25.
			PlayerPrefs.SetFloat(_key,_sliderTab.transform.position.x);
			StoreSenstivity(_tabMinimumPosition,_tabMaximumPosition,0.0f,1.0f,_sliderTab.transform.position.x);
		}
		
		if(_enableFilling == true)
		{
			SetWidth(Input.mousePosition.x/Screen.width);
			
		}
		else
		{
			// When not dragging, the tab is re-placed from the stored value every frame.
			_sliderTab.transform.position = new Vector3(_tabMinimumPosition+PlayerPrefs.GetFloat(_key)*(_tabMaximumPosition-_tabMinimumPosition),_sliderTab.transform.position.y,_sliderTab.transform.position.z);
		}
       
    }
	
	/// <summary>
	/// Sets the width.
	/// </summary>
	/// <param name='_tabXpos'>
	/// _tab xpos.
	/// </param>
	private void SetWidth( float _tabXpos)
    {
		_sliderTab.transform.position = new Vector3(_tabXpos,_sliderTab.transform.position.y,_sliderTab.transform.position.z);
		
		if(_sliderTab.transform.position.x < _tabMinimumPosition)
		{
			_sliderTab.transform.position = new Vector3(_tabMinimumPosition,_sliderTab.transform.position.y,_sliderTab.transform.position.z);
		}
		if(_sliderTab.transform.position.x > _tabMaximumPosition)
		{
			_sliderTab.transform.position = new Vector3(_tabMaximumPosition,_sliderTab.transform.position.y,_sliderTab.transform.position.z);
		}
       
		// Tab 0.5 with min 0.2 on a 1000-pixel screen gives a 300-pixel bar. Only the inset width
		// changes.
		m_width = (_sliderTab.transform.position.x -_tabMinimumPosition)*Screen.width ;
		m_filledRect = _filledBar.pixelInset;
       _filledBar.pixelInset = new Rect(m_filledRect.x,m_filledRect.y,m_width,m_filledRect.height);
		
    }
	
	/// <summary>
	/// Sets the senstivity.
	/// </summary>
	/// <param name='x1'>
	/// X1.
	/// </param>
	/// <param name='x2'>
	/// X2.
	/// </param>
	/// <param name='y1'>
	/// Y1.
	/// </param>
	/// <param name='y2'>
	/// Y2.
	/// </param>
	/// <param name='_currentX'>
	/// _current x.
	/// </param>
	private void SetSenstivity(float x1,float x2,float y1,float y2,float _currentX)
    {
        float m_slope = (y2-y1)/(x2-x1);
        float m_x2 = (_currentX - x1);
        float m_y2 = m_slope * m_x2 + y1;
        SetWidth(m_y2*Screen.width);
    }
	
	private void StoreSenstivity(float x1,float x2,float y1,float y2,float _currentX)
    {
        // Linear map from x1..x2 onto y1..y2, which reduces to (x − x1)/(x2 − x1) for 0..1.
        float m_slope = (y2-y1)/(x2-x1);
        float m_x2 = (_currentX - x1);
        float m_y2 = m_slope * m_x2 + y1;
		
		PlayerPrefs.SetFloat(_key,m_y2);
    }

}
