/*
 * Once 3 s of fixed time have passed, sets the shared rotationOK to whether this object's z angle
 * exceeds 1 degree; eulerAngles.z lies in [0, 360), so a small negative tilt reads near 360 and
 * also counts.
 */
using UnityEngine;

public class CheckRotation : MonoBehaviour {

    public static bool rotationOK;
    float waitTime = 3f;


    void FixedUpdate()
    {

        waitTime -= Time.fixedDeltaTime;
        if (waitTime <0)
        {
            if (gameObject.transform.eulerAngles.z > 1f)
        {
            rotationOK = true;
            waitTime = 3f;
        }
        else
        {
            // When the check fails, the timer stays below zero, so the test repeats every physics
            // step until it succeeds.
            rotationOK = false;
        }
        }
        
    }
}
