/*
 * On start, tags each listed ball "AIBall" and shows the challenge message on a cloned GUIText
 * object.
 */
using UnityEngine;

public class NonSinkBallsManager : MonoBehaviour {
	
	public GameObject[] _ballNotToSink;
	
	public string _challengeMessage;
	public GameObject _challengeObject;
	// Use this for initialization
	void Start () {
		for(int i=0; i<_ballNotToSink.Length; i++)
		{
			_ballNotToSink[i].tag = "AIBall";
		}
		GameObject intantiatedObject = (GameObject)Instantiate (_challengeObject, _challengeObject.transform.position, Quaternion.identity);
		intantiatedObject.GetComponent<GUIText>().text=_challengeMessage;
	}
}
