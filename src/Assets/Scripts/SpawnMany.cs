/*
 * Every 1.7 seconds, with the first tick after 1.2, this picks a random location and an
 * independent random spawn-circle prefab. It places that circle on the "floor" surface found by a
 * raycast.
 */
using UnityEngine;

public class SpawnMany : MonoBehaviour
{
    public Vector3[] Locations;
    public GameObject[] SpawnCircles;
    public bool Enabled = true;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
        tmk.Start(1.2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (Locations.Length > 0 && SpawnCircles.Length > 0 && Enabled)
            {
                 int rand = Random.Range(0, Locations.Length);
                 int randS = Random.Range(0, SpawnCircles.Length);
                 Vector3 p = Locations[rand];
                 RaycastHit hit;
                    // The ray starts offset by (-5,5,-50) from the location and travels up to 150
                    // units along this object's forward.
                    if (Physics.Raycast(p + new Vector3(-5f, 5f, -50f), transform.forward, out hit, 150f))
                    {
                        if (hit.transform.tag == "floor")
                        {
                            Instantiate(SpawnCircles[randS], hit.point - new Vector3(0, 0, p.z), SpawnCircles[randS].transform.rotation);

                       }
                    }
            }
            
            // The timer restarts even while spawning is disabled, so spawning resumes on the next
            // tick after it is re-enabled.
            tmk.Start(1.7f);
        }
    }
}
