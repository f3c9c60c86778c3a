/*
 * Shows the hp of shotHit hl and the currentE of energyLevel el as whole numbers in the hText and
 * eText children, polling every 0.8 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class monitorHE : MonoBehaviour {

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText healthText;
    CustomText energyText;
    public shotHit hl;
    public energyLevel el;
    void Start() {
        healthText = transform.Find("hText").GetComponent<CustomText>();
        energyText = transform.Find("eText").GetComponent<CustomText>();
        tmk.Start(0.8f);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            // Values are truncated toward zero, and Reset only runs when the shown number actually
            // changes.
            if (healthText.Text != ((int)hl.hp).ToString()) {
                healthText.Text = ((int)hl.hp).ToString();
                healthText.Reset();
            }
            if (energyText.Text != ((int)el.currentE).ToString()) {
                energyText.Text = ((int)el.currentE).ToString();
                energyText.Reset();
            }
            tmk.Start(0.8f);
        }
    }
}
