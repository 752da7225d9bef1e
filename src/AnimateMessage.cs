/*
 * Slides a message from its start position to _displayPosition at _speed units per second. It
 * holds the message there for _displayForTime seconds, slides it back, then destroys the object.
 */
using UnityEngine;

public class AnimateMessage : MonoBehaviour
{
	public Vector3 _displayPosition;
	public float _displayForTime;
	private float _currentTime;
	private Vector3 _startPosition,_endPosition;
	private Vector3 m_targetPosition;
	private Transform _myTransform;
	
	public float _speed;
	
	// Use this for initialization
	void Start ()
	{
		_myTransform = transform;
		m_targetPosition = _displayPosition;
		_startPosition = _myTransform.position;
		
		// This is integer division, so the font scales only in whole steps: a 640-wide screen
		// doubles it, 480 keeps it, and under 320 gives zero.
		guiText.fontSize = guiText.fontSize*(Screen.width/320);
	}
	
	// Update is called once per frame
	void Update ()
	{
		_myTransform.position = Vector3.MoveTowards(_myTransform.position,m_targetPosition,_speed*Time.deltaTime);
		
		if(_myTransform.position == _displayPosition)
		{
			_currentTime += Time.deltaTime;
			if(_currentTime >= _displayForTime)
			{
				m_targetPosition = _startPosition;
			}
		}
		// The timer only grows while the message is held at _displayPosition, so destruction needs
		// both the full hold and the return trip.
		if(_currentTime >= _displayForTime && _myTransform.position == _startPosition)
		{
			Destroy(gameObject);
		}
	}
}
