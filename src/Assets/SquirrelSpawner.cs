/*
 * Every 10 seconds, with the first check after 0.1, this may spawn one squirrel under "Folliage".
 * It only does so while Time is above 4.
 */
using Unity;
using UnityEngine;

public class SquirrelSpawner : MonoBehaviour
{
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private timeOfDay tmd;
    public GameObject Squirrel;
    public float Chance = 0.005f;
    // Start is called before the first frame update
    void Start()
    {
        tmd = FindObjectOfType<timeOfDay>();
        tmk.Start(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            // The roll passes when the integer 0 to 999 exceeds 1000 minus 1000 times Chance. With
            // Chance 0.005 the threshold is 995, so only 996 to 999 pass: 4 in 1000.
            if (Random.Range(0, 1000) > 1000 - (1000*Chance) && tmd.Time > 4)
            {
                GameObject sq = Instantiate(Squirrel, transform.position, Squirrel.transform.rotation);
                sq.transform.parent = GameObject.Find("Folliage").transform;
            }
            tmk.Start(10f);
        }
        
    }
}
