/*
 * Swaps this object for the Replace prefab once more than time seconds have passed, counted in
 * whole one-second ticks.
 */
using UnityEngine;

public class ReplaceObj : MonoBehaviour {
    public GameObject Replace;
    public float time = 220;
    float t = 0;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start() {
        tmk.Start(1);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            // t counts completed ticks, so the default time of 220 triggers the replacement on the
            // 221st tick.
            t++;
            tmk.Start(1);
        }
        if (t > time) {
            Instantiate(Replace,
            transform.position,
            Replace.transform.rotation);
            Destroy(gameObject);
        }
    }
}
