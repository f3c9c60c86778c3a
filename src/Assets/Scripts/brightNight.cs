/*
 * Fades this sprite in at night. It reads Time from the TimeControl timeOfDay once every four
 * frames, because c counts 0 to 3 between checks.
 */
using UnityEngine;

public class brightNight : MonoBehaviour {
    
    float percent;
    int c;

    timeOfDay tmd;
    void Start() {
        percent = 0f;
        Color col = gameObject.GetComponent<SpriteRenderer>().color;
        gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, percent);
        tmd = GameObject.Find("TimeControl").GetComponent<timeOfDay>();
    }

    // Update is called once per frame
    void Update() {
        
        if (c == 3) {
            float time = this.tmd.Time;
            c = 0;
            // Below time 4, the alpha is 1/time clamped to 0–1. For example, time 2 gives about
            // 0.5, and time 1 or less gives about 1; the 0.0001 keeps time 0 from dividing by
            // zero.
            if (time < 4) {
                percent = (1 / (time + 0.0001f));
                if (percent > 1) {
                    percent = 1;
                }
                if (percent < 0) {
                    percent = 0;
                }
                Color col = gameObject.GetComponent<SpriteRenderer>().color;
                gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, percent);

            }
            else if (percent > 0) {
                percent -= 0.05f;
                Color col = gameObject.GetComponent<SpriteRenderer>().color;
                gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, percent);
            }
        }
        else {
            c++;
        }
        
    }
}
