/*
 * Emits bursts of smoke puffs from this object on a repeating timer. Start arms the timer, Update
 * fires a burst when the timer reports done and rearms it, and BlowPuff spawns the clouds.
 */
using UnityEngine;

public class BlazeIt : MonoBehaviour
{
    public bool Delay = true;
    public int lowRange = 4;
    public int hiRange = 8;
    public float Interval = 7;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public GameObject SmokeCloud;

    // Use this for initialization
    void Start()
    {
        if (Delay)
        {
            tmk.Start(Random.Range(1f, 2));
        }
        else
        {
            tmk.Start(0.01f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            BlowPuff();
            tmk.Start(Random.Range(2f, Interval));
        }
    }

    public void BlowPuff()
    {
        // Integer Random.Range excludes the upper bound, so the defaults 4 and 8 give 4 to 7
        // puffs.
        int ammount = Random.Range(lowRange, hiRange);
        for (int i = 0; i < ammount; i++)
        {
            Vector3 rot = new Vector3(Random.Range(0.1f, 1), Random.Range(0.1f, 1), 0);
            var puff = Instantiate(SmokeCloud, transform.position + new Vector3(-0.23f, 0, -0.5f), transform.rotation);
            puff.transform.Rotate(rot);
        }
    }
}
