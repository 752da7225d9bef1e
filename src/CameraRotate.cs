using UnityEngine;

public class CameraRotate : MonoBehaviour {

	// Use this for initialization
	private bool isMobile;
	void Start ()
    {
		
		// Only iPhone players count as mobile; every other platform turns with the mouse.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			isMobile = true;

		
	}
	
	// Update is called once per frame
	void Update () 
    {
		if(!isMobile)
		{
        transform.Rotate(0, Input.GetAxis("Mouse X"),0);
		}
		else
		{
			if(Input.touchCount > 0)
				transform.Rotate(0, Input.GetTouch(0).deltaPosition.x,0);
		}
		
	}
}
