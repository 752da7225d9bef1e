/*
 * Runs on each multiplayer ball. Update settles slow balls, keeps shadowPlane under the ball, caps
 * its height and handles a fall below a cutoff. OnCollisionEnter handles pipe bases and holes, and
 * checks the Wball's first contact for a foul. DisableBall records a pot into shared state,
 * decides the result for the 8Ball, then parks the ball out of play. State is shared through
 * multiPlayerControl (myChance, groupAssigned, breakShot, myBallinHole) and senderreceiver
 * (scratch flags, scores, counters); most writes happen only while myChance is true.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlayerBallFixPos : MonoBehaviour {
	public MultiPlayerControl multiPlayerControl;
	public SenderReceiver senderreceiver;
	public int network;

	public Transform shadowPlane;
	public AudioClip ballinHoleClip;
	/// <summary>
	/// Makes the pot sound play at most once per ball; nothing here resets it.
	/// </summary>
	bool playClip = false;

	public GameObject ball8;
	
	public void Start(){
		network = PlayerPrefs.GetInt ("Network");
	}

	public void Update (){
		if (!rigidbody.isKinematic) {
			if (rigidbody.velocity.magnitude < 0.5f){// if the velocity of the ball is less then 0.5f set velocity and angular velocity to zero 
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}

		// The shadow follows the ball at 0.48 below it, e.g. a ball at y -0.4905274 puts the
		// shadow at -0.9705274.
		shadowPlane.position = transform.position;	
		Vector3 shadowPosition = shadowPlane.position;
		shadowPosition.y = transform.position.y - 0.48f;
		shadowPlane.position = shadowPosition;
		shadowPosition = shadowPlane.position;
		shadowPosition.x = transform.position.x;
		shadowPlane.position = shadowPosition;

		// Shadow visibility follows the ball's renderer.
		if (renderer.enabled) {
			shadowPlane.active = true;
		} else {
			shadowPlane.active = false;
		}
			
		// Height is capped at -0.4905274 every frame; only y is reset, so x and z motion
		// continues.
		if (transform.position.y > -0.4905274f) {
			Vector3 ballPosition = transform.position;
			ballPosition.y = -0.4905274f;
			transform.position = ballPosition;
		}

		// Below -3.309555 every tag except Wball is disabled; the Wball case is handled in the
		// next block instead.
		if (transform.position.y < -3.309555f) {
			if(gameObject.tag != "Wball" )
				DisableBall();
		}

		// Only the shooting client sets the scratch, using the pairing scratch true and
		// scratchSender false, which the hole and first-contact checks also use.
		if (multiPlayerControl.myChance) {
			if (transform.position.y < -3.309555f) {
				if(gameObject.tag == "Wball"){
					senderreceiver.scratchSender = false;
					senderreceiver.scratch = true;
					multiPlayerControl.myBallinHole = false;

				}
			}
		}

		// The spin keeps its magnitude but its axis is turned to up × direction of travel, so it
		// rolls along the motion. With zero velocity the normalized vector is zero, so the spin
		// becomes zero.
		if (rigidbody && !rigidbody.isKinematic) {		
			var rotationAxis = Vector3.Cross(Vector3.up, rigidbody.velocity.normalized);
			rigidbody.angularVelocity = rotationAxis * rigidbody.angularVelocity.magnitude;
		}
	}

	public void OnCollisionEnter(Collision other){		
		if (other.collider.gameObject.tag == "PipeBase") {
			// A PipeBase contact sends the ball at speed 3 against that object's forward axis.
			if (!rigidbody.isKinematic)
				rigidbody.velocity = -other.collider.gameObject.transform.forward * 3;
		}
		
		// The replacement is spawned before the ball is disabled or reset, because ReplaceBall
		// reads this ball's velocity for its speed.
		if (other.collider.gameObject.tag == "Hole") {
			multiPlayerControl.ReplaceBall(gameObject,transform.rotation,renderer.material.mainTexture,other.collider.transform); // Repacing Ball
			if(gameObject.tag != "Wball"){
					DisableBall();
			}
			if(gameObject.tag == "Wball"){
				if(multiPlayerControl.myChance){
					senderreceiver.scratchSender = false;
					senderreceiver.scratch = true;
					multiPlayerControl.myBallinHole = false;
				}
				// The Wball is not disabled: its rotation is frozen, it is stopped and it is moved
				// to a fixed point.
				rigidbody.constraints = RigidbodyConstraints.FreezeRotation; 
				rigidbody.velocity = Vector3.zero;
				transform.position = new Vector3(-3.0f,-0.4905274f,-9.558641f);
				
			}
		}

		// On the shooter's client, once groups are assigned and outside the break, only the
		// Wball's first contact with something other than board or base is judged.
		if (multiPlayerControl.myChance) {
			if (gameObject.tag == "Wball") {
				if (other.collider.tag != "board") {
					if (other.collider.gameObject.name != "base") {
						if (multiPlayerControl.groupAssigned) {
							if(!multiPlayerControl.breakShot){							
								senderreceiver.collisionTimes += 1; //  counts how many times ball collide with other
								if (senderreceiver.collisionTimes == 1) {
									if(multiPlayerControl.myChance && other.collider.tag == "ball"){
									return;
									}
									// && binds tighter than ||, so this is two alternatives. For
									// example, myScore 3 with a first contact on AIBall and
									// trueballCollision false is a foul. At myScore 7, AIBall
									// fouls but 8Ball does not.
									if(multiPlayerControl.myChance && other.collider.tag != "ball" && multiPlayerControl.myScore < 7 && !senderreceiver.trueballCollision || multiPlayerControl.myChance && other.collider.tag != "8Ball" && multiPlayerControl.myScore >= 7 && !senderreceiver.trueballCollision){
										senderreceiver.scratch = true;
										senderreceiver.scratchSender = false;
										senderreceiver.uiHandler.putBall = true;
									}
		   						}
							}	
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called for non-Wball balls that reach a hole or fall below the cutoff; the object is
	/// deactivated near the end.
	/// </summary>
	public void DisableBall() {		
		if (!playClip) {
			AudioSource.PlayClipAtPoint (ballinHoleClip, Vector3.zero, PlayerPrefs.GetFloat ("gameSound"));
			playClip = true;
		}
		
		// The shadow is moved to the ball before both are sent down to y -2000 below.
		shadowPlane.position = transform.position;

		// Before groups exist, on the break with myChance, only the first potted ball records its
		// name, e.g. an 8Ball first counts 1 and no later ball records a name. Off the break,
		// names 1 to 7 and 9 to 15 are recorded. Every ball on the non-break path needs a numeric
		// name, because int.Parse throws otherwise.
		if (!multiPlayerControl.groupAssigned) {
			if(multiPlayerControl.breakShot && multiPlayerControl.myChance){				
				senderreceiver.onBreakBallsPotted += 1;
				if(senderreceiver.onBreakBallsPotted == 1 ){
	            	if(gameObject.tag != "8Ball" && gameObject.tag != "Wball")
	           			senderreceiver.onBreakBallName = int.Parse(gameObject.name);

				}
			}
			else{
				if(int.Parse(gameObject.name) >= 1 && int.Parse(gameObject.name) <= 7 && multiPlayerControl.myChance)
					senderreceiver.nonBreakBallPotted = int.Parse(gameObject.name);
				
				else if(int.Parse(gameObject.name) >= 9 && int.Parse(gameObject.name) <= 15 && multiPlayerControl.myChance)
					senderreceiver.nonBreakBallPotted = int.Parse(gameObject.name);
			}


		}

		// Potting an own "ball" keeps the turn flags on this side; the score rises only after
		// groups are assigned and off the break.
		if (multiPlayerControl.myChance && gameObject.tag == "ball") {
			multiPlayerControl.myBallinHole = true;
			multiPlayerControl.otherPlyerBallinHole = false;

			if (!multiPlayerControl.breakShot && multiPlayerControl.groupAssigned )
				senderreceiver.myScore = senderreceiver.myScore+1;
			print(senderreceiver.myScore);
		} 
		else if (multiPlayerControl.myChance && gameObject.tag == "AIBall") {
		
				// otherPlyerBallinHole is set only if no own ball went in earlier this shot, so a
				// shot potting both keeps myBallinHole true.
				if (!multiPlayerControl.myBallinHole) {
					multiPlayerControl.myBallinHole = false;
					multiPlayerControl.otherPlyerBallinHole = true;
				}			
			// Unlike myScore, this increment does not require groupAssigned.
			if (!multiPlayerControl.breakShot) {
				senderreceiver.otherPlayerScore = senderreceiver.otherPlayerScore + 1;		
			}

		} 
		else if (multiPlayerControl.myChance && gameObject.tag == "8Ball") {
				// The 8Ball wins only if senderreceiver.myScore is already 7 or more when it
				// drops.
				if (senderreceiver.myScore >= 7) {
					senderreceiver.iWon = true;
					senderreceiver.otherPlayerWon = false;
					gameObject.active = false;
					print(senderreceiver.myScore);
					print("I Won_1");
				} else {
					senderreceiver.iWon = false;
					senderreceiver.otherPlayerWon = true;
					gameObject.active = false;
					print(senderreceiver.myScore);
					print("I Lost_1");
				}
				
				// If ball8 is this object it is already inactive here, so this repeats the win
				// whenever myScore is 7 or more.
				if (!ball8.active && senderreceiver.myScore >= 7 ) {
					senderreceiver.iWon = true;
					senderreceiver.otherPlayerWon = false;	
					gameObject.active = false;
					print(senderreceiver.myScore);
					print("I Won_2");
				}
				

		}
		
		gameObject.active = false;
		if (multiPlayerControl.myChance && gameObject.tag == "Wball") {
			if(!ball8.active && senderreceiver.myScore == 7){ 
				senderreceiver.iWon = false;
			}
		}
		// The ball ends frozen in position and rotation, without gravity and kinematic. Because
		// the object is inactive it gets no Update calls, so y -2000 does not retrigger the fall
		// check.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;  
		rigidbody.isKinematic = true ;
		Vector3 hiddenPosition = transform.position;
		hiddenPosition.y = -2000;
		transform.position = hiddenPosition;
		Vector3 hiddenShadowPosition = shadowPlane.position;
		hiddenShadowPosition.y = -2000;
		shadowPlane.position = hiddenShadowPosition;
	}
}
