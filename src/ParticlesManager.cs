/*
 * Spawns the fireworks prefab once, after _delay seconds, when LevelManager's _getStars reaches
 * _starsToCheck. It places the prefab through the top camera if that camera is enabled, otherwise
 * through the user camera.
 */
using UnityEngine;

public class ParticlesManager : MonoBehaviour 
{
	public Camera	m_userCamera	= null;
	public Camera	m_topCamera		= null;
	
	private bool _isLoaded 		= false;
	
	public float _delay;
    private float _loadTime 	= 0;
	
	public int _starsToCheck;
	LevelManager _levelManager;
	
	public GameObject _fireworks;
	
	void Start()
	{
		m_userCamera = GameObject.Find("userCamera").camera;
		m_topCamera = GameObject.Find("topCamera").camera;
		
		_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}
	
	void Update () 
	{
        _loadTime += Time.deltaTime;
        if(_levelManager._getStars >= _starsToCheck && !_isLoaded && _loadTime >= _delay)
		{
	        // This object's x and y are taken as screen fractions, e.g. x 0.5 on a 1024-wide
	        // screen gives 512; a z of 0 means zero distance from the camera.
	        Vector3 worldPoint = new Vector3(transform.position.x * Screen.width, transform.position.y * Screen.height, 0);
			Vector3 position;
	 		if (m_topCamera.enabled)
			{
	       		position = m_topCamera.ScreenToWorldPoint(worldPoint);
	  		}
			else
			{
	        	position = m_userCamera.ScreenToWorldPoint(worldPoint);
	  		}
			Instantiate(_fireworks, position, _fireworks.transform.rotation);
			// Stops any later frame from spawning a second set.
			_isLoaded = true;
		}
	}
}
