/*
 * Each frame sets ai.AllBallStop to false if any ball moves faster than 0.1, otherwise to true. An
 * empty allballs leaves it unchanged.
 */
using UnityEngine;

public class CheckVelocity : MonoBehaviour {

    public AI ai;
    public GameObject[] allballs;
	
	// Update is called once per frame
	void Update () {
        foreach (GameObject go in allballs)
        {
            if (go.rigidbody.velocity.magnitude > 0.1f){
                ai.AllBallStop = false;
                break;
            }

            ai.AllBallStop = true;
        }
	}
}
