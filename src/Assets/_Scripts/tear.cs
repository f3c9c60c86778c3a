/*
 * Shows a falling tear. Start records where the drop begins and hides all four sprites.
 * triggerDrop, called by the eye after a blink, resets the drop and reveals them. Update moves the
 * drop down and fades the water and trail until it has fallen farther than dist.
 */
using UnityEngine;

public class tear : MonoBehaviour {

    public GameObject water;
    public GameObject trail;
    public GameObject tearWater;
    bool drop;
    public float dist = 1f;
    Vector3 tearStart;

    private void Start()
    {
        tearStart = tearWater.transform.localPosition;

        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        trail.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        tearWater.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }

    public void triggerDrop()
    {
        drop = true;
        tearWater.transform.localPosition = tearStart;

        transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        tearWater.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        trail.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    void Update () {
        if (drop)
        {
            tearWater.transform.localPosition += Time.deltaTime * new Vector3(0, -3.5f, 0);
            // Water and trail both take their new alpha from water's, 0.01 lower each frame, so
            // the fade rate depends on frame rate.
            float a = water.GetComponent<SpriteRenderer>().color.a;
            water.GetComponent<SpriteRenderer>().color = new Color(1,1,1,a-0.01f);
            trail.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, a - 0.01f);
        }

        // At 3.5 units per second, the default dist of 1 ends the fall after about 0.29 s. The
        // tear and drop sprites stay visible afterward.
        if (tearStart.y - tearWater.transform.localPosition.y > dist)
        {
            drop = false;
        }
    }
}
