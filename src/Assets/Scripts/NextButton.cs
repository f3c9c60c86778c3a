/*
 * Animates a sprite button. While it is hovered, it cycles NextSprites every 0.1 s. A click plays
 * the optional AudioSource and runs BlinkSprites once at 0.01 s steps. One frame index i and one
 * TimeKeeper serve both sequences, so OnMouseDown resets i to 0 before the blink starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextButton : MonoBehaviour {

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public Sprite[] NextSprites;
    public Sprite[] BlinkSprites;
    SpriteRenderer spr;
    int i = 0;
    bool blink = false;
    bool Reverse = false;
    bool local = false;
    void Start() {
        // Start requires a SpriteRenderer on this object, and the first tick comes 0.1 s after
        // Start.
        spr = gameObject.GetComponent<SpriteRenderer>();
        tmk.Start(0.1f);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            if (blink == false) {
                // When the button is not hovered, nothing advances, and OnMouseExit has already
                // reset the sprite to NextSprites[0].
                if (local) {
                    spr.sprite = NextSprites[i];
                    i++;
                    if (i >= NextSprites.Length) {
                        i = 0;
                    }
                    else {
                        tmk.Start(0.1f);
                    }
                }
            }
            else {
                spr.sprite = BlinkSprites[i];
                i++;
                // After the last blink frame, the sprite is left on BlinkSprites[0] and blink is
                // cleared, so hover cycling resumes from index 0.
                if (i >= BlinkSprites.Length) {
                    i = 0;
                    blink = false;
                    spr.sprite = BlinkSprites[i];
                }
                else {
                    tmk.Start(0.01f);
                }
            }
        }
    }

    void OnMouseEnter() {
        local = true;
    }
    void OnMouseExit() {
        local = false;
        // During a blink, leaving the button does not touch the sprite, so the blink sequence
        // finishes undisturbed.
        if (blink == false) {
            spr.sprite = NextSprites[0];
        }
    }
    void OnMouseDown() {
        AudioSource a = gameObject.GetComponent<AudioSource>();
        if (a != null) {
            a.Play();
        }
        blink = true;
        i = 0;
    }
    void OnMouseUp() {
    }
}
