/*
 * Drives the computer player's cue stick through three stages: glide to targetPosition, rock back
 * and forth along its forward axis, then strike the ball and hand control back to AI and
 * GameControl. Progress through the stages lives in shake, forward, movdist and movingTime.
 * Another script must set targetPosition and stickMove, with forceapply false, before the stick
 * moves. After the strike all of this state is reset and forceapply is set, so Update does nothing
 * until forceapply is cleared again.
 */
using UnityEngine;

public class AIStick : MonoBehaviour
{
    public bool stickMove;
    public Vector3 targetPosition;
    private Vector3 targetPosition2;
    private Vector3 targetPosition3;
    private Vector3 finaltargetPosition;
    /// <summary>
    /// False while heading for targetPosition2 (ahead), true while heading for targetPosition3
    /// (behind).
    /// </summary>
    private bool forward;
    private bool shake;
    /// <summary>
    /// Counts frames spent in the shake stage; the stick holds still until this passes 50.
    /// </summary>
    private int movdist;
    /// <summary>
    /// Number of completed shake legs; reaching 4 starts the strike.
    /// </summary>
    private int movingTime;
    public GameObject wball;
    public AI AiScript;
    public bool forceapply;
    public GameControl gamecontrol;
    public AudioClip stickHit;
    private Transform topCamera;
	// Use this for initialization
	void Start ()
	{
        // Only this camera's position is used, as the point where the hit sound plays.
        topCamera = GameObject.Find("userCamera").transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (!forceapply)
        {
            if (stickMove)
            {

                if (!shake)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, 0.1f);
                    // MoveTowards lands exactly on the target once within 0.1, so these per-axis
                    // checks pass on the frame of arrival.
                    if (Mathf.Approximately(transform.position.x, targetPosition.x))
                    {
                        if (Mathf.Approximately(transform.position.y, targetPosition.y))
                        {
                            if (Mathf.Approximately(transform.position.z, targetPosition.z))
                            {
                                shake = true;
                                // The first shake target lies 2 units ahead along the stick's
                                // forward axis.
                                targetPosition2 = transform.position + transform.forward * 2;
                            }
                        }
                    }
                }

                if (shake)
                {
                    if (movingTime <= 4)
                    {
                        movdist += 1;
                        if (Mathf.Approximately(transform.position.x, targetPosition2.x))
                        {
                            if (Mathf.Approximately(transform.position.y, targetPosition2.y))
                            {
                                // Arriving ahead flips direction, plans a target 2 units behind
                                // and counts one leg.
                                if (Mathf.Approximately(transform.position.z, targetPosition2.z) && forward == false)
                                {
                                    targetPosition3 = transform.position + (-transform.forward) * 2;
                                    forward = true;
                                    movingTime += 1;
                                }
                            }
                        }

                        
                        
                        if (movdist > 50)
                        {
                            if (forward == false)
                            {
                                transform.position = Vector3.MoveTowards(transform.position, targetPosition2, 0.2f);
                            }
                            else
                            {
                                transform.position = Vector3.MoveTowards(transform.position, targetPosition3, 0.2f);
                            }
                            if (Mathf.Approximately(transform.position.x, targetPosition3.x))
                            {
                                if (Mathf.Approximately(transform.position.y, targetPosition3.y))
                                {
                                    if (Mathf.Approximately(transform.position.z, targetPosition3.z) && forward == true)
                                    {
                                        // Arriving behind plans the next target 2 units ahead
                                        // again. Legs alternate ahead, behind, ahead, behind, so
                                        // forward is false again after 4 legs.
                                        targetPosition2 = transform.position + transform.forward * 2;
                                        forward = false;
                                        movingTime += 1;
                                    }
                                }
                            }
                        }
                    }
                }
                if (movingTime == 4)
                {
                    // The aim point is on the ball's surface facing the stick: half the diameter
                    // from the ball centre toward the stick. It is recomputed every frame while
                    // stickMove holds.
                    finaltargetPosition = wball.transform.position + (transform.position - wball.transform.position).normalized * (AiScript.diameter /2);
                }
            }
            if (movingTime == 4) // This will call until ball hit
            {
                // Moves up to 1 unit per frame, five times the shake speed.
                transform.position = Vector3.MoveTowards(transform.position, finaltargetPosition, 1);
                if (Mathf.Approximately(transform.position.x, finaltargetPosition.x))
                {
                    if (Mathf.Approximately(transform.position.y, finaltargetPosition.y))
                    {
                        if (Mathf.Approximately(transform.position.z, finaltargetPosition.z))
                        {
                            // Any force above 50 ends up as 50. For example, 700 becomes 1900 and
                            // then 50, while 30 is left as is.
                            if (AiScript.force >= 600)
                                AiScript.force = 1900;
                            if(AiScript.force > 50)
                            {
                                AiScript.force = 50;
                                AiScript.speedToGo = 50;
                            }
                            // The shot is a velocity set directly along AI's stickdir.
                            wball.rigidbody.velocity = AiScript.stickdir * AiScript.force;
                            gamecontrol.RemoveUnpausePanel();
                            AudioSource.PlayClipAtPoint(stickHit, topCamera.position, PlayerPrefs.GetFloat("gameSound"));
                            gamecontrol.counting = true;
                            // Shot start time in whole seconds, truncated.
                            gamecontrol.time1 = (int)Time.time;
                            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
                            // Keeps x and y and moves the stick out to z = -100.
                            transform.position = new Vector3(transform.position.x, transform.position.y, -100); // far away
                            movingTime = 0;
                            movdist = 0;
                            shake = false;
                            targetPosition = new Vector3(0,0,0);
                            targetPosition2 = new Vector3(0, 0, 0);
                            targetPosition3 = new Vector3(0, 0, 0);
                            finaltargetPosition = new Vector3(0, 0, 0);
                            // This freezes the script, and clearing stickMove means a new shot
                            // must be requested.
                            forceapply = true;
                            stickMove = false;
                            // CheckVelocity overwrites this flag each frame from the balls'
                            // speeds.
                            AiScript.AllBallStop = true;
                            AiScript.cut = true;
                            AiScript.GotMinAngle = false;
                            AiScript.reflactionShot = true;
                            AiScript.doublecut = false;
                        }
                    }
                }

            }
        }
	}
}
