/*
 * Plays a short flash on a 0.07 s timer. The first tick shows sprite one, later ticks show two,
 * and the object destroys itself on the third tick.
 */
using UnityEngine;

public class PlayFlash : MonoBehaviour {
    public Sprite one;
    public Sprite two;
    int fram;

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start() {
        tmk.Start(0.07f);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            if (fram == 0) {
                gameObject.GetComponent<SpriteRenderer>().sprite = one;
            }
            else {
                gameObject.GetComponent<SpriteRenderer>().sprite = two;
            }
            fram++;
            // The sequence runs one, two, two, so the object is gone about 0.21 s after Start.
            if (fram == 3) {
                Destroy(gameObject);
            }
            tmk.Start(0.07f);
        }
    }
}
