/*
 * Tells ArcadeGameHandler when every ball has stopped after a shot. SetBallsMoving(true) arms the
 * check, and Update then polls the balls each frame. On the first frame all of them are still, it
 * calls OnBallsStop once and disarms.
 */
using UnityEngine;

public class CheckForVelocity : MonoBehaviour
{
	public GameObject[] _balls;
	public bool _isBallsMoving;
	public bool _check = false;
	public ArcadeGameHandler _arcadeGameHandler;
	public int stopCount;
	
	// Use this for initialization
	void Start ()
	{
		_arcadeGameHandler = GameObject.Find("GameManager").GetComponent<ArcadeGameHandler>();
		_arcadeGameHandler._checkVelocity = this;
		
		
		// The last slot is always overwritten with the object named "whiteball", so the array
		// needs at least one slot.
		_balls[_balls.Length-1] = GameObject.Find("whiteball");
	}
	
	// Update is called once per frame
	void Update ()
	{		
		/// Do the check if balls are moving.
		if(_isBallsMoving == true)
		{
			if(_check == true)
			{
				if(Check() == _balls.Length)
				{
					_check = false;		
					_arcadeGameHandler.OnBallsStop();
					_isBallsMoving = false;
				}
			}
		}
	}
	
	public void SetBallsMoving(bool m_isMoving)
	{
		_isBallsMoving = m_isMoving;
		if(m_isMoving == true)
		{
			_check = true;
		}
	}
	
	int Check()
	{
		stopCount = 0;
		foreach(GameObject ball in _balls)
		{	
			// A ball counts as stopped below 0.1 speed or when it is inactive.
			if(ball.rigidbody.velocity.magnitude < 0.1f || ball.activeSelf == false)
			{
				stopCount++;
			}
		}
		return stopCount;
	}
}
