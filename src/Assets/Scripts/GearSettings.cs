/*
 * Moves the Settings object between the loc and hide_loc anchors on each click of this gear, and
 * spins the gear while hovered with a repeating sound. Other scripts call Hide to return Settings
 * to loc and reset the toggle.
 */
using UnityEngine;

public class GearSettings : MonoBehaviour {
    bool play = false;
    bool show = false;
    public Transform loc;
    public Transform hide_loc;
    public GameObject Settings;
    public GameObject Progress;

    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (play) {
            // OnMouseOver sets play on every hovered frame, so the clip restarts whenever it ends
            // until OnMouseExit stops it.
            if (gameObject.GetComponent<AudioSource>().isPlaying == false) {
                gameObject.GetComponent<AudioSource>().Play();
                play = false;
            }
        }
    }


    void OnMouseDown() {
        // While show is false, a click sends Settings to hide_loc; the next click brings it back
        // to loc.
        if (show == false) {

            Settings.transform.position = hide_loc.position;
        }
        else {
            Settings.transform.position = loc.position;
        }
        show = !show;
    }

    public void Hide() {
        Settings.transform.position = loc.position;
        show = false;
    }

    void OnMouseOver() {
        transform.Rotate(Vector3.forward * -3.5f);
        play = true;
    }

    void OnMouseExit() {
        gameObject.GetComponent<AudioSource>().Stop();
        play = false;
    }
}
