using UnityEngine;

/// <summary>
/// Skill-shot ball state: contacts with balls are counted. The ArcadeGameHandler's one sits on
/// the cue ball; every ball of the table carries one, so that a pocket reaches the game: the cue
/// ball is reported as sunk, a ball that must not sink fails the level, any other ball counts
/// towards the level; both leave the table. The cue ball touching a ball that must not sink
/// first is a foul.
/// </summary>
public class CueBallManager : MonoBehaviour
{
	public int m_collsionCount;

	void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag == "AIBall" && m_collsionCount == 0 && ArcadeGameHandler.instance._cueManager == this)
			ArcadeGameHandler.instance.OnGameOver();
		if (other.collider.tag == "ball")
			m_collsionCount++;
		if (other.collider.tag != "Hole")
			return;
		if (ArcadeGameHandler.instance._cueManager == this)
		{
			ArcadeGameHandler.instance.OnCueSink();
			renderer.enabled = false;
			rigidbody.velocity = Vector3.zero;
		}
		else
		{
			if (tag == "AIBall")
				ArcadeGameHandler.instance.OnGameOver();
			else
				ArcadeGameHandler.instance._levelManager.OnBallSink();
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stops the cue ball; a sunk one goes back to the level's cue spot and is no longer counted
	/// as sunk.
	/// </summary>
	public void ResetCueBall()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		if (ArcadeGameHandler.instance.isCueSinked)
		{
			LevelManager levelManager = ArcadeGameHandler.instance._levelManager;
			transform.position = levelManager._level[levelManager.GetLevel()]._cuePosition;
			ArcadeGameHandler.instance.isCueSinked = false;
		}
	}

	public void SetRenderEnable()
	{
		renderer.enabled = true;
	}

	public void ResetCollisionCount()
	{
		m_collsionCount = 0;
	}
}
