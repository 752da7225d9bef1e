/*
 * Shows a tip by cloning the banner object at its own position and setting its GUIText to the
 * message.
 */
using UnityEngine;

public class TipsBannerManager : MonoBehaviour {
	

	public GameObject _challengeObject;
	// Use this for initialization
	void Start () {

	}

	public void CreateBanner(string m_messageToSet)
	{
		GameObject clonedBanner = (GameObject)Instantiate (_challengeObject, _challengeObject.transform.position, Quaternion.identity);
		clonedBanner.GetComponent<GUIText> ().text = m_messageToSet;
	}
}
