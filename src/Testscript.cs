/*
 * Orbits two cars around this object while the top camera is off, rerolling their speeds about
 * every five seconds, and keeps the stadium camera on only then.
 */
using System;
using UnityEngine;

[Serializable]
public class Testscript : MonoBehaviour
{
    public GameObject car1 = null;

    public GameObject car2 = null;

    public Camera topCamera = null;

    public Camera stadiumCamera = null;

    private int car1Speed;

    private int car2Speed;

    public virtual void Update()
    {
        if (!topCamera.enabled)
        {
            // True on about one frame after each multiple of five seconds, e.g. time 10.01 with
            // deltaTime 0.02 gives 0.01 < 0.02.
            if (Time.time % 5 < Time.deltaTime)
            {
                // Integer Range excludes its maximum, so speeds fall in 100–149 and 80–149 degrees
                // per second.
                car1Speed = UnityEngine.Random.Range(100, 150);
                car2Speed = UnityEngine.Random.Range(80, 150);
            }
            // The negative angle orbits clockwise seen from above.
            car2.transform.RotateAround(transform.position, Vector3.up, -car2Speed * Time.deltaTime);
            car1.transform.RotateAround(transform.position, Vector3.up, -car1Speed * Time.deltaTime);
            car1.transform.LookAt(car1.transform.position);
            if (!stadiumCamera.enabled)
            {
                stadiumCamera.enabled = true;
            }
        }
        else
        {
            stadiumCamera.enabled = false;
        }
    }

    public Testscript()
    {
        car1Speed = 100;
        car2Speed = 120;
    }
}
