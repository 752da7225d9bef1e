/*
 * Moves this object toward target at speed per second; once within 0.01 it retargets to the scene
 * object CentereToGo at speed 50. A Wball-tagged orignalObject stays hidden meanwhile, then is
 * shown again as this object destroys itself destroyTime (2) seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class ReplacedBall2 : MonoBehaviour {
	public Transform target;
	public float speed;
	public GameObject orignalObject;
	private int loadTime;
	private int destroyTime;
	
	public ReplacedBall2() {
		destroyTime = 2;
	}
	
	public virtual void Start () {
		loadTime = ((int)(Time.time));
	}
	
	public virtual void Update () {
		if((orignalObject.tag == "Wball")) {
			orignalObject.renderer.enabled = false;
		}
		transform.position = Vector3.MoveTowards(transform.position, target.position, (speed * Time.deltaTime));
		if((Vector3.Distance(target.position, transform.position) < 0.01f)) {
			target = GameObject.Find("CentereToGo").transform;
			speed = 50;
		}
		if(((Time.time - loadTime) >= destroyTime)) {
			if((orignalObject.tag == "Wball")) {
				orignalObject.renderer.enabled = true;
			}
			Object.Destroy(gameObject);
		}
	}
	
}
