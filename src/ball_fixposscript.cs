/*
 * Handles one pool ball's motion on the table and what happens when it drops into a pocket. Each
 * frame Update keeps a shadow plane under the ball, caps its height, stops slow motion and turns
 * its spin to match its rolling direction. OnCollisionEnter turns a hit on a "Hole" collider into
 * state on the shared GameControl: break-shot and group counters, point totals, turn flags and win
 * flags. It then hands the ball to GameControl.ReplaceBall and parks it frozen. The white ball
 * takes a separate path that raises a foul for whichever side is shooting.
 */
using System;
using UnityEngine;

[Serializable]
public class ball_fixposscript : MonoBehaviour
{
	public Transform gamecontrol;

	public GameControl gamec;

	/// <summary>
	/// Foul flags for the current shot. The white ball's pocket branch sets them, and
	/// boundrycollision sets them through GameControl.Ball_FixPos on a wrong first contact.
	/// </summary>
	public bool playerFoul;

	public bool AIFoul;

	public bool aiwin;

	public bool playerwin;

	private Vector3 storeVelocity;

	private Vector3 angularVelocity;

	private bool velocitystored;

	private bool velocityssign;

	public AudioClip ballinHoleClip;

	private Transform userCamera;

	/// <summary>
	/// This is private and is only ever set to true here, so the downward push below y = -1 happens
	/// once per ball instance.
	/// </summary>
	private bool playClip;

	public Transform shadowPlane;

	public MeshCollider meshColliderWood;

	public MeshCollider meshColliderBase;

	public GameObject ball8;

	public int firstcollisonName;

	public virtual void Start()
	{
		userCamera = GameObject.Find("userCamera").transform;
	}

	public virtual void Update()
	{
		// Copies the ball position, then drops y by 0.48 so the shadow lies under the ball;
		// rewriting x leaves it unchanged.
		shadowPlane.position = transform.position;
		shadowPlane.position = new Vector3(shadowPlane.position.x, transform.position.y - 0.48f, shadowPlane.position.z);
		shadowPlane.position = new Vector3(transform.position.x, shadowPlane.position.y, shadowPlane.position.z);
		if (renderer.enabled)
		{
			shadowPlane.active = true;
		}
		else
		{
			shadowPlane.active = false;
		}
		// Any height above this value is pushed back down to it, so collisions cannot lift a ball
		// off the cloth.
		if (!(transform.position.y <= -0.4905274f))
		{
			transform.position = new Vector3(transform.position.x, -0.4905274f, transform.position.z);
		}
		// A ball at speed 0.8 or less is stopped dead. This runs before the spin alignment, so a
		// stopped ball also ends with zero spin.
		if (!(rigidbody.velocity.magnitude > 0.8f) && !rigidbody.isKinematic)
		{
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
		}
		if (!(transform.position.y >= -1) && !playClip)
		{
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, -1, rigidbody.velocity.z);
			playClip = true;
		}
		if (rigidbody && !rigidbody.isKinematic)
		{
			// Keeps the spin's size but turns its axis to up × direction of travel. Moving along
			// +z gives an axis of +x, which reads as rolling. A zero velocity normalizes to zero,
			// which gives zero spin.
			rigidbody.angularVelocity = Vector3.Cross(Vector3.up, rigidbody.velocity.normalized) * rigidbody.angularVelocity.magnitude;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.tag == "PipeBase")
		{
			if (!rigidbody.isKinematic)
			{
				// A pipe sends the ball out along the pipe's negative forward at speed 3, unless
				// the ball is already kinematic.
				rigidbody.velocity = -collision.collider.gameObject.transform.forward * 3;
			}
		}
		if (collision.collider.tag == "Hole")
		{
			if (gameObject.name != "whiteball")
			{
				// Ball names must be numbers, because int.Parse throws on any other name. On the
				// player's break every potted ball is counted: the first gives achievement 5 and
				// sets divide, the second clears divide, and the third gives achievement 6.
				if (gamec.playerChance && gamec.breakshot)
				{
					gamec.onBreakballsPotted += 1;
					gamec.onBreakBallPotted = int.Parse(gameObject.name);
					if (gamec.onBreakballsPotted == 1)
					{
						gamec.divide = true;
						gamec.AcheivementDispaly(5);
					}
					if (gamec.onBreakballsPotted == 2)
					{
						gamec.divide = false;
					}
					if (gamec.onBreakballsPotted == 3)
					{
						gamec.AcheivementDispaly(6);
					}
					gamec.playerBallCl = true;
				}
				// Before groups are assigned and outside the break, the number of a potted solid
				// (1 to 7) or stripe (9 to 15) is stored in nonBreakBallPotted. Ball 8 falls in
				// neither range.
				if (gamec.aiChance && !gamec.numberingDone && !gamec.breakshot && !gamec.groupAsigned && int.Parse(gameObject.name) >= 1 && int.Parse(gameObject.name) <= 7)
				{
					gamec.nonBreakBallPotted = int.Parse(gameObject.name);
				}
				else if (gamec.aiChance && !gamec.numberingDone && !gamec.breakshot && !gamec.groupAsigned && int.Parse(gameObject.name) >= 9 && int.Parse(gameObject.name) <= 15)
				{
					gamec.nonBreakBallPotted = int.Parse(gameObject.name);
				}
				else if (gamec.playerChance && !gamec.numberingDone && !gamec.breakshot && !gamec.groupAsigned && int.Parse(gameObject.name) >= 1 && int.Parse(gameObject.name) <= 7)
				{
					if (gamec.breakshot)
					{
						gamec.onBreakBallsinPocket += 1;
						if (gamec.onBreakBallsinPocket == 1)
						{
							gamec.AcheivementDispaly(5);
						}
					}
					gamec.nonBreakBallPotted = int.Parse(gameObject.name);
				}
				else if (gamec.playerChance && !gamec.numberingDone && !gamec.breakshot && !gamec.groupAsigned && int.Parse(gameObject.name) >= 9 && int.Parse(gameObject.name) <= 15)
				{
					if (gamec.breakshot)
					{
						gamec.onBreakBallsinPocket += 1;
						if (gamec.onBreakBallsinPocket == 1)
						{
							gamec.AcheivementDispaly(5);
						}
					}
					gamec.nonBreakBallPotted = int.Parse(gameObject.name);
				}
				// Once groups exist, the tag says whose ball dropped. The owner's points rise by
				// one even when the opponent potted it, and only the owner's turn flag can stay
				// set.
				if (gameObject.tag == "AIBall" && gamec.aiChance && gamec.groupAsigned)
				{
					if (!AIFoul)
					{
						gamec.aiBallCl = true;
					}
					gamec.playerBallCl = false;
					gamec.AIpoints += 1;
				}
				else if (gameObject.tag == "AIBall" && gamec.playerChance && gamec.groupAsigned)
				{
					gamec.aiBallCl = false;
					if (!gamec.playerBallCl)
					{
						gamec.playerBallCl = false;
					}
					gamec.AIpoints += 1;
				}
				else if (gameObject.tag == "ball" && gamec.playerChance && gamec.groupAsigned)
				{
					gamec.aiBallCl = false;
					gamec.playerBallCl = true;
					// Player balls potted in one non-break shot are counted up: two give
					// achievement 7 and three give achievement 8. On a break, three give
					// achievement 6.
					if (!gamec.breakshot)
					{
						gamec.oneshotBallspotted += 1;
						if (gamec.oneshotBallspotted == 2)
						{
							gamec.AcheivementDispaly(7);
						}
						else if (gamec.oneshotBallspotted == 3)
						{
							gamec.AcheivementDispaly(8);
						}
					}
					else
					{
						gamec.onBreakBallsinPocket += 1;
						if (gamec.onBreakBallsinPocket == 3)
						{
							gamec.AcheivementDispaly(6);
						}
					}
					gamec.playerpoints += 1;
				}
				else if (gameObject.tag == "ball" && gamec.aiChance)
				{
					// Before groups exist, a "ball" potted on the AI's turn still sets aiBallCl.
					if (gamec.groupAsigned)
					{
						if (!gamec.aiBallCl)
						{
							gamec.aiBallCl = false;
						}
						gamec.playerBallCl = false;
						gamec.playerpoints += 1;
					}
					else
					{
						gamec.aiBallCl = true;
						gamec.playerBallCl = false;
					}
				}
				else if (gameObject.tag == "8Ball" && gamec.aiChance)
				{
					// Potting the eight ball on the AI's turn wins for the AI only when AIpoints
					// is 7; otherwise the player wins. A fully frozen allballs[15] overrides this
					// in the player's favour.
					if (gamec.AIpoints == 7)
					{
						gamec.aiwin = true;
						gamec.playerwin = false;
					}
					else
					{
						gamec.playerwin = true;
						gamec.aiwin = false;
					}
					if (gamec.allballs[15].rigidbody.constraints == RigidbodyConstraints.FreezeAll)
					{
						gamec.playerwin = true;
						gamec.aiwin = false;
					}
				}
				else if (gameObject.tag == "8Ball" && gamec.playerChance)
				{
					// Same rule for the player, who also gets continousShots raised on a win. A
					// kinematic allballs[15] hands the game to the AI.
					if (gamec.playerpoints == 7)
					{
						gamec.playerwin = true;
						gamec.aiwin = false;
						gamec.continousShots += 1;
					}
					else
					{
						gamec.playerwin = false;
						gamec.aiwin = true;
					}
					if (gamec.allballs[15].rigidbody.isKinematic)
					{
						gamec.aiwin = true;
						gamec.playerwin = false;
					}
				}
				AudioSource.PlayClipAtPoint(ballinHoleClip, userCamera.position, PlayerPrefs.GetFloat("gameSound"));
				// ReplaceBall receives the ball's rotation, texture and the pocket it hit.
				// Afterwards the ball is hidden, moved to y = -100 and frozen kinematic, so
				// physics no longer moves it.
				gamec.ReplaceBall(gameObject, transform.rotation, renderer.material.mainTexture, collision.collider.transform);
				shadowPlane.active = false;
				gameObject.active = false;
				transform.position = new Vector3(transform.position.x, -100, transform.position.z);
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
			else
			{
				// White ball potted: this is a foul for whoever is shooting, and on the AI's turn
				// the UI handler's putBall is also set.
				if (gamec.aiChance)
				{
					gamec.aiBallCl = false;
					AIFoul = true;
					gamec.uiHandler.putBall = true;
				}
				else if (gamec.playerChance)
				{
					gamec.playerBallCl = false;
					playerFoul = true;
				}
				// A scratch when the shooter has 7 points and the eight ball is already inactive
				// gives the game to the opponent.
				if (gamec.AIpoints == 7 && !ball8.active && gamec.aiChance)
				{
					gamec.playerwin = true;
					gamec.aiwin = false;
					renderer.enabled = false;
				}
				if (gamec.playerpoints == 7 && !ball8.active && gamec.playerChance)
				{
					gamec.aiwin = true;
					gamec.playerwin = false;
					renderer.enabled = false;
				}
				AudioSource.PlayClipAtPoint(ballinHoleClip, userCamera.position, PlayerPrefs.GetFloat("gameSound"));
				gamec.ReplaceBall(gameObject, transform.rotation, renderer.material.mainTexture, collision.collider.transform);
				shadowPlane.active = false;
				// Unlike the other balls, the white ball stays active and is parked at (100, 100,
				// 100). It is frozen kinematic with bounciness 1, and nonBreakBallPotted is reset
				// to 0.
				transform.position = new Vector3(100, 100, 100);
				gameObject.collider.material.bounciness = 1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				gamec.nonBreakBallPotted = 0;
			}
		}
	}

	public virtual void OnPause()
	{
	}

	public virtual void OnResume()
	{
	}
}
