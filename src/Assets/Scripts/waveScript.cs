/*
 * Spawns the wave prefab at this object's position and rotation every 2.1 seconds. begin restarts
 * that timer and records a start and end point, and Start calls it with its own position for both.
 */
using UnityEngine;

public class waveScript : MonoBehaviour
{
    public GameObject wave;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private Vector3 startPoint;
    private Vector3 endPoint;

    // Use this for initialization
    void Start()
    {
        begin(transform.position, transform.position);
    }

    public void begin(Vector3 start, Vector3 end)
    {
        tmk.Start(2.1f);
        startPoint = start;
        endPoint = end;
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            Instantiate(wave, transform.position, transform.rotation);
            tmk.Start(2.1f);
        }
    }
}
