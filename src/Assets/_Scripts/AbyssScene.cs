/*
 * Plays a timed cutscene. Begin starts two shadow animations and a 4-second timer. On the first
 * tick after that, Update spawns an explosion near the camera and destroys Robo. On later ticks it
 * glides the camera, and Scroll if present, toward loc and locSC, and spawns Soul once the camera
 * is within 3 units of loc.
 */
using UnityEngine;

public class AbyssScene : MonoBehaviour {

	public GameObject Camera;
	public GameObject Robo;
	public GameObject Scroll;
	public GameObject Explode;
	public GameObject Soul;

	public Animator shadows1;
	public Animator shadows2;

	public Vector3 loc;
	public Vector3 locSC;

	private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	private bool boom;
	private bool soul;

	void Start()
    {
		
	}

	public void Begin()
    {
		shadows1.Play("New Animation");
		shadows2.Play("New Animation");
		tmk.Start(4.0f);

	}

	void Update () {
		if(tmk.CheckStatus())
        {
			if(!boom)
            {
				Instantiate(Explode, Camera.transform.position + new Vector3 (0.4f, -1.5f, 4), Explode.transform.rotation);
				Destroy(Robo);
            }
            else
            {
				// Lerp by Time.deltaTime closes only a fraction of the remaining gap each frame,
				// so the camera slows as it nears loc and stops the timer within 0.03 units.
				Camera.transform.position = Vector3.Lerp(Camera.transform.position, loc, Time.deltaTime);
				if(Scroll != null)
                {
					Scroll.transform.position = Vector3.Lerp(Scroll.transform.position, locSC, Time.deltaTime);
				}
			}

			if(Vector3.Distance(Camera.transform.position,loc) < 3.0f)
            {
				if(!soul)
                {
					Instantiate(Soul, Camera.transform.position + new Vector3(-4.5f, 3, 2), Soul.transform.rotation);
				}
				soul = true;
			}

			if(Vector3.Distance(Camera.transform.position, loc) < 0.03f)
            {
				tmk.Stop();
            } else {
				// The 0.4-second restart can only happen on the first tick, because boom is set
				// just below.
				if(!boom) {
					tmk.Start(0.4f);
				}
			}
			boom = true;
		}
	}
 
}
