using UnityEngine;

public class GenWaveNew : MonoBehaviour
{
    public GameObject Wave;
    GameObject Body;
    public Vector2 orient;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
        Body = GameObject.Find("Body");
        tmk.Start(4.25f);
    }

    // Update is called once per frame
    void Update()
    {
        // Fires every 4.25 s. A wave spawns only when Body is within 20 units, but the timer
        // restarts either way so the check keeps running.
        if (tmk.CheckStatus())
        {
            if (Vector3.Distance(Body.transform.position, this.transform.position) < 20)
            {
                Instantiate(Wave, this.transform.position, this.transform.rotation).GetComponent<waveMove>().StartIT(orient);
            }
            
            tmk.Start(4.25f);
        }
    }
}
