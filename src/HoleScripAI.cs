/*
 * Steers balls that enter this trigger while gameControl.aiChance is set. At difficulty 3 or
 * higher, a moving ball that is not tagged Wball and is above y -0.64 is turned toward backHole. A
 * slow Wball ball is stopped.
 */
using System;
using UnityEngine;

[Serializable]
public class HoleScripAI : MonoBehaviour {
	public Transform backHole;
	public GameControl gameControl;
	private int difficulty;

	public void Start () 
	{
		difficulty = PlayerPrefs.GetInt ("Difficult");					
	}

	public void OnTriggerEnter (Collider other){
		if (gameControl.aiChance) {			
			if (other.collider.tag != "Wball") {
				if(other.collider.rigidbody.velocity.magnitude > 0){
					if(other.collider.transform.position.y > -0.64f){
						if(difficulty >= 3){
							// The direction is the normalized offset to backHole and the magnitude
							// is the ball's current speed, so only the heading changes.
							other.collider.rigidbody.velocity = (backHole.position - other.collider.transform.position).normalized * other.rigidbody.velocity.magnitude;
					
						}	
					}	
						
				}
			}		
		
			if (other.collider.tag == "Wball" ) {
				// A sqrMagnitude under 0.5 means a speed under about 0.71.
				if(other.collider.gameObject.rigidbody.velocity.sqrMagnitude < 0.50f){
					other.collider.gameObject.rigidbody.velocity = Vector3.zero;
					other.collider.gameObject.rigidbody.angularVelocity = Vector3.zero;
				}
			}
		}
	}

}
