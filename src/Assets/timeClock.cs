/*
 * Shows the current hour from timeOfDay as text, checking once per second and redrawing only when
 * the displayed value changes.
 */
using UnityEngine;

public class timeClock : MonoBehaviour
{
    private timeOfDay timeOfDay;

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

    /// <summary>
    /// Starts as "." so the first check always differs and writes the text.
    /// </summary>
    string lastText="."; 
    // Start is called before the first frame update
    void Start()
    {
        timeOfDay = FindObjectOfType<timeOfDay>();
        // The first check runs after 0.1 seconds, and each later one after 1 second.
        tmk.Start(.1f);
    }

    // Update is called once per frame
    void Update()
    {

        if(tmk.CheckStatus()) {
            if(timeOfDay==null) {
                timeOfDay = FindObjectOfType<timeOfDay>();
            }

            CustomText c = gameObject.GetComponent<CustomText>();
            // The hour is the truncated Time. 10 is shown as 9 and anything below 0.5 as 0, e.g.
            // 9.8 shows 9 and 0.3 shows 0.
            string s = ((int)timeOfDay.Time).ToString();
            if(s =="10") {
                s = "9";
            }
            if(timeOfDay.Time < .5f) {
                s="0";
            }

            if(lastText!=s) {
                c.Text = s;
                lastText = s;
                c.Reset();
            }

            tmk.Start(1f);
        }
    }
}
