/*
 * Plays collision sounds between balls and records contacts during a turn. On the shooter's
 * client, the Wball hitting any tagged ball sets senderReceiver.anyBallCollision. A contact with
 * Snooker_table forces downward velocity. On the break, any non-Wball ball touching the board
 * marks its slot in HsBreak.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlayerBoundryClsn : MonoBehaviour {
	public MultiPlayerControl multiPlayerControl;
	public AudioClip ballCollisionClip;
	private float clipVolume;

	public void Start(){
		clipVolume = PlayerPrefs.GetFloat("gameSound");
	}
		
		public void OnCollisionExit(Collision other){		
	}

	public void OnCollisionEnter(Collision other){		
		if (multiPlayerControl.myChance && gameObject.tag == "Wball") {
			if (other.collider.gameObject.tag == "ball" || other.collider.gameObject.tag == "AIBall" || other.collider.gameObject.tag == "8Ball"){
					multiPlayerControl.senderReceiver.anyBallCollision = true;														
			}
		}
			
		if (other.collider.gameObject.tag == "ball" || other.collider.gameObject.tag == "AIBall" || other.collider.gameObject.tag == "Wball" || other.collider.gameObject.tag == "8Ball") { //and if the ball collided with any of other balls and stripe and solid, play ballcollis
			// Only the faster ball of the pair plays the sound, so a pair sounds once; at equal
			// speeds neither plays.
			if(rigidbody.velocity.magnitude > other.collider.gameObject.rigidbody.velocity.magnitude){
			// Volume is speed × 0.04 × clipVolume, e.g. speed 5 at clipVolume 1 gives 0.2.
			AudioSource.PlayClipAtPoint(ballCollisionClip, transform.position, rigidbody.velocity.magnitude * 4 / 100 * clipVolume ); // play ball collision sound
				}
			}
		if(other.collider.gameObject.name == "Snooker_table"){					
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, -3 , rigidbody.velocity.z);			
		}

		if (other.collider.tag == "board") {
			if (multiPlayerControl.breakShot) {
				// Names 1 to 15 map to slots 0 to 14; any other name throws from int.Parse or from
				// indexing.
				if (gameObject.tag != "Wball")
					multiPlayerControl.HsBreak [int.Parse (gameObject.name) - 1] = 1;
			}
		}				
	}
}
