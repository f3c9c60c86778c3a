/*
 * Flies this object along its own right axis at speed until it is distance away from its start in
 * x. It then snaps back to the start and repeats.
 */
using UnityEngine;

public class bird : MonoBehaviour {
    Vector3 originPos;
    public float distance;
    public float speed;

    GameObject bdy;
    int frames = 0;
    void Start() {
        originPos = transform.position;
        bdy = GameObject.Find("Body");
    }

    // Update is called once per frame
    void Update() {

        // When the object named Body is more than 20 units away, this frame still moves, but the
        // next 50 frames skip movement before the check runs again.
        if (frames == 0) {
            if (bdy != null) {
                if (Vector3.Distance(bdy.transform.position, transform.position) > 20) { 
                    frames = 50; 
                }
            }

            var dist = originPos.x - transform.position.x;
            if (dist < 0) {
                dist = -1 * dist;
            }
            if (dist < distance) {
                transform.position = transform.position + transform.right * Time.deltaTime * speed;
            }
            else {
                transform.position = originPos;
            }
        }
        else {
            frames--;
        }
    }
}
