/*
 * Flashes an object by moving it in z every 0.1 s: when shown it sits at height y with z -1, and
 * when hidden it is pushed 100 units back in z. blinkLetter starts the flashing, and Stop parks
 * the object hidden and halts the timer.
 */
using UnityEngine;
using static CustomText;

public class blink : MonoBehaviour
{
    public float y = 40.0f;
    public bool show = false;
    private TimeKeeper tmk = new TimeKeeper();
    void Start()
    {
        
    }

    public void blinkLetter()
    {
        show=true;
        tmk.ForceStart(0.1f);
    }
    public void Stop()
    {
        transform.localPosition = new Vector3(0, y, -100.0f);
        tmk.Stop(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (show)
            {
                transform.localPosition = new Vector3(0, y, -1.0f);
            }
            else
            {
                transform.localPosition += new Vector3(0, 0, -100.0f);
            }

            show = !show;
            tmk.Start(0.1f);
        }
    }
}
