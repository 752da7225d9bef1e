/*
 * Each frame, moves allballs[15] along its own z axis at speed units per second, 50 by default.
 */
using UnityEngine;
using System;
[System.Serializable]
public class ShotTest : MonoBehaviour {
	
	public GameObject[] allballs;
	public AI ai;
	public int speed;
	
	public ShotTest() {
		speed = 50;
	}
	
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		allballs[15].transform.Translate(0, 0, (speed * Time.deltaTime));
	}
	
}
