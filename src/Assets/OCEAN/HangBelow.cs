/*
 * Swings this object around the pivot `top` in the XY plane like a weight hanging from it, turning
 * it back toward straight below the pivot. The turn applied each frame is the absolute horizontal
 * offset from the pivot times speed, so the swing slows as the object nears vertical. Setting
 * active to false freezes it.
 */
using UnityEngine;
using static CustomText;

public class HangBelow : MonoBehaviour
{
    public Transform top;
    public float speed;
    Vector3 axis;
    float truespped = 0.1f;
    public bool active = true;
    // Start is called before the first frame update
    void Start()
    {
        axis = new Vector3( 0, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            float dist = transform.position.x - top.position.x;
            // Since RotateAround takes degrees, each frame turns the object |dist|·speed degrees.
            // For example, dist 0.5 and speed 2 give 1 degree per frame.
            truespped = dist*speed;

            if (truespped < 0)
            {
                truespped *= -1;
            }
            
            if (transform.position.y<top.position.y)
            {
                
                // The ±0.005 deadband stops the object once it is almost straight below the pivot,
                // so it does not jitter back and forth.
                if (dist > 0.005f)
                {
                    RotateRight();
                }
				else if (dist < -0.005f)
                {
                    RotateLeft();
                }
            }
            else
            {
                // At or above the pivot's height, the object always turns clockwise until it drops
                // below the pivot again.
                RotateRight();
            }
        }
    }
    void RotateRight()
    {
        // Turning about -z is clockwise as seen by a camera looking along +z. This moves an object
        // that is right of and below the pivot back toward straight below it.
        transform.RotateAround(top.transform.position, -axis, truespped);
    }
    void RotateLeft()
    {
        transform.RotateAround(top.transform.position, axis, truespped);
    }
    /// <summary>
    /// Turns indexArm about t by spd degrees per call until its z Euler angle is within diff of
    /// arm, then returns true. The angles are compared as raw 0–360 values with no wrap-around.
    /// </summary>
    bool RotateToPosition(float arm, float diff, GameObject indexArm, Transform t, float spd)
    {
        bool stop = false;
        float set = indexArm.transform.rotation.eulerAngles.z - arm;
        if (set < 0)
        {
            set *= -1;
        }
        if (set <= diff)
        {
            stop = true;
        }
        else
        {
            indexArm.transform.RotateAround(t.position, axis, spd);
        }
        return stop;
    }
}
