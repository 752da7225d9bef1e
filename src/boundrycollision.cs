/*
 * Sits on each ball and reacts to its contacts. On the AI's turn, depending on the saved
 * "Difficult" level, it steers the white ball after it leaves a cushion, or steers the target ball
 * after the white ball hits it, using the aim held in the AI script. Every contact also updates
 * shared GameControl state: first-touch fouls, cushion hits on the break, camera switching and
 * collision sound.
 */
using System;
using UnityEngine;

[Serializable]
public class boundrycollision : MonoBehaviour
{
	public GameControl gamecontrol;

	public AudioClip ballCollisionClip;

	public AudioClip boundryCollisionClip;

	public AudioSource audioS;

	public Camera mainCam;

	public Camera topCam;

	public AI aiScript;

	public SphereCollider myCollider;

	private int difficulty;

	public virtual void Start()
	{
		difficulty = PlayerPrefs.GetInt("Difficult");
	}

	public virtual void OnCollisionExit(Collision other)
	{
		// Difficulty 2 and up: when the white ball leaves a cushion on an AI cushion shot, it is
		// re-aimed at speedToGo toward a point 0.4 behind the selected ball, on the line from the
		// hole through it. Clearing reflactionSelected makes this happen only once. If the
		// selected ball is inactive, targetVec stays zero and the aim is the ball's centre.
		if (gamecontrol.aiChance && aiScript.reflactionSelected && other.collider.tag == "board" && gameObject.tag == "Wball" && difficulty >= 2)
		{
			Vector3 targetVec = Vector3.zero;
			GameObject selectedBallFinder = GameObject.Find("/otherballs/" + aiScript.selectedObject);
			if (selectedBallFinder.active)
			{
				targetVec = (aiScript.holeSelected.position - selectedBallFinder.transform.position).normalized;
			}
			Vector3 reqPosition = selectedBallFinder.transform.position + -targetVec * 0.4f;
			targetVec = (reqPosition - transform.position).normalized;
			rigidbody.velocity = targetVec * aiScript.speedToGo;
			aiScript.reflactionSelected = false;
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		// Difficulty 3 and up: when the white ball hits the selected ball, that ball is sent
		// straight at the chosen hole at speedToGo. A hit on any other ball just drops
		// holeSelected, so later contacts skip this step.
		if (aiScript.holeSelected != null && gamecontrol.aiChance && gameObject.tag != "Wball" && other.collider.tag == "Wball" && !aiScript.reflactionSelected && aiScript.speedToGo != 0 && !rigidbody.isKinematic && difficulty >= 3)
		{
			if (gameObject.name == aiScript.selectedObject)
			{
				Vector3 holeDirection = (aiScript.holeSelected.position - transform.position).normalized;
				rigidbody.velocity = holeDirection * aiScript.speedToGo;
				aiScript.speedToGo = 0;
				aiScript.holeSelected = null;
			}
			else
			{
				aiScript.holeSelected = null;
			}
		}
		if (gameObject.tag == "Wball")
		{
			if (other.collider.tag == "ball" || other.collider.tag == "AIBall" || other.collider.tag == "8Ball")
			{
				gamecontrol.anyBallTouched = true;
			}
		}
		if (gameObject.tag == "Wball" && mainCam.enabled && other.collider.gameObject.name != "base")
		{
			if (!(rigidbody.velocity.magnitude <= 0.1f))
			{
				mainCam.enabled = false;
				topCam.enabled = true;
			}
		}
		if (other.collider.gameObject.tag == "ball" || other.collider.gameObject.tag == "AIBall" || other.collider.gameObject.tag == "Wball")
		{
			// Only the faster ball of the pair plays the sound. Volume is speed × 4 / 100 ×
			// gameSound, so speed 5 at full sound gives 0.2.
			if (!(rigidbody.velocity.magnitude <= other.collider.gameObject.rigidbody.velocity.magnitude))
			{
				audioS.volume = rigidbody.velocity.magnitude * 4 / 100 * PlayerPrefs.GetFloat("gameSound");
				audioS.Play();
			}
		}
		if (other.collider.gameObject.name == "Snooker_table")
		{
			if (!rigidbody.isKinematic)
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, -3, rigidbody.velocity.z);
			}
		}
		// Below y = -0.66 the collider radius shrinks to 0.3; otherwise it is 0.5.
		if (!(transform.position.y >= -0.66f))
		{
			myCollider.radius = 0.3f;
		}
		else
		{
			myCollider.radius = 0.5f;
		}
		if (other.collider.tag == "board")
		{
			if (gamecontrol.breakshot)
			{
				if (gameObject.tag != "Wball")
				{
					// On the break, ball "3" touching a cushion sets HsBreak[2].
					gamecontrol.HsBreak[int.Parse(gameObject.name) - 1] = 1;
				}
			}
		}
		if (gameObject.tag == "Wball" && other.collider.tag != "board" && other.collider.gameObject.name != "base")
		{
			if (gamecontrol.groupAsigned)
			{
				if (!gamecontrol.breakshot)
				{
					if (!(rigidbody.velocity.magnitude <= 0.1f))
					{
						// Counts the moving white ball's contacts, and only the first decides a
						// foul. For the AI, hitting an AIBall is never a foul; any other ball is a
						// foul below 7 points, and at 7 points anything but the 8Ball is. For the
						// player, hitting a "ball" returns early with no foul. Otherwise it is a
						// foul unless playertrueCollision is set, and at 7 points anything but the
						// 8Ball is a foul regardless.
						gamecontrol.collisionTimes += 1;
						if (gamecontrol.collisionTimes == 1)
						{
							if (gamecontrol.aiChance && other.collider.tag == "AIBall")
							{
							}
							else if (gamecontrol.aiChance && other.collider.tag != "AIBall" && gamecontrol.AIpoints != 7 || gamecontrol.aiChance && other.collider.tag != "8Ball" && gamecontrol.AIpoints == 7)
							{
								gamecontrol.Ball_FixPos.AIFoul = true;
							}
							else if (gamecontrol.aiChance && gamecontrol.AIpoints == 7 && other.collider.tag != "8Ball")
							{
								gamecontrol.Ball_FixPos.AIFoul = true;
							}
							if (gamecontrol.playerChance && other.collider.tag == "ball")
							{
								return;
							}
							if (gamecontrol.playerChance && other.collider.tag != "ball" && gamecontrol.playerpoints != 7 && !gamecontrol.playertrueCollision || gamecontrol.playerChance && other.collider.tag != "8Ball" && gamecontrol.playerpoints == 7 && !gamecontrol.playertrueCollision)
							{
								gamecontrol.Ball_FixPos.playerFoul = true;
							}
							else if (gamecontrol.playerChance && gamecontrol.playerpoints == 7 && other.collider.tag != "8Ball")
							{
								gamecontrol.Ball_FixPos.playerFoul = true;
							}
						}
					}
				}
			}
		}
	}
}
