using UnityEngine;
using UnityEngine.UI;

public class monitorHE : MonoBehaviour {

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText cth;
    CustomText cte;
    public shotHit hl;
    public energyLevel el;
    void Start() {
        cth = transform.Find("hText").GetComponent<CustomText>();
        cte = transform.Find("eText").GetComponent<CustomText>();
        tmk.Start(0.8f);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            if (cth.Text != ((int)hl.hp).ToString()) {
                cth.Text = ((int)hl.hp).ToString();
                cth.Reset();
            }
            if (cte.Text != ((int)el.currentE).ToString()) {
                cte.Text = ((int)el.currentE).ToString();
                cte.Reset();
            }
            tmk.Start(0.8f);
        }
    }
}
