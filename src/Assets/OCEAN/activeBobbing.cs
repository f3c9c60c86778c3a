/*
 * Spawns a water ring slightly forward in z 0.1 s after start and then every 1.8 s, giving a float
 * a repeating ripple.
 */
using UnityEngine;
using static CustomText;

public class activeBobbing : MonoBehaviour
{
    public float Speed = 3.0f;
    private TimeKeeper tmk = new TimeKeeper();
    public GameObject waterRing;
    
    void Start()
    {
        tmk.Start(0.1f);
    }
    
    void Update()
    {
        if (tmk.CheckStatus())
        {
            tmk.Start(1.8f);
            Instantiate(waterRing, transform.position + new Vector3(0.0f, 0.0f, -0.14f), waterRing.transform.rotation);
        }
    }
}
