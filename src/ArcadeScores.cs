using UnityEngine;

/// <summary>
/// Empty component; its Start and Update hooks do nothing.
/// </summary>
public class ArcadeScores : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
