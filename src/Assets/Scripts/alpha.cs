/*
 * Blinks the sprite by switching its alpha between 0.1 and 1.0 every Time seconds, keeping its
 * colour.
 */
using UnityEngine;

public class alpha : MonoBehaviour {
    public float Time = 0.3f;
    CustomText.TimeKeeper tm;
    void Start() {
        tm = new CustomText.TimeKeeper();
        tm.Start(Time);
    }

    // Update is called once per frame
    void Update() {
        if (tm.CheckStatus()) {
            Color col = gameObject.GetComponent<SpriteRenderer>().color;
            float alp = 0.1f;
            // Any alpha other than exactly 0.1, including the starting one, becomes 0.1 on the
            // next tick.
            if (col.a == 0.1f) {
                alp = 1.0f;
            }
            gameObject.GetComponent<SpriteRenderer>().color = new Color(col.r, col.g, col.b, alp);
            tm.Start(Time);
        }
    }
}
