/*
 * Works as a button that plays the "tospace" animation and moves the flame object to x −4.2 while
 * hovered, restoring both on exit. Each click plays its sound and closes the settings panel
 * through GearSettings.Hide. It also toggles the Choose object, first moving it −12 in z and then
 * placing it at (−2, 0, 6).
 */
using UnityEngine;

public class toSpace : MonoBehaviour {
    public GameObject flame;
    GameObject choose;
    public bool show = false;

    void Start() {

        choose = GameObject.Find("Choose");
    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseOver() {
        gameObject.GetComponent<Animator>().Play("tospace");
        flame.transform.localPosition = new Vector3(-4.2f, 0, 0.01f);
    }
    void OnMouseEnter() {
    }
    void OnMouseExit() {
        gameObject.GetComponent<Animator>().Play("New State");
        flame.transform.localPosition = new Vector3(0f, 0, 0.01f);
    }
    void OnMouseDown() {
        gameObject.GetComponent<AudioSource>().Play();
        FindObjectOfType<GearSettings>().Hide();
        if (show == false) {

            choose.transform.position += new Vector3(0, 0, -12);
        }
        else {
            choose.transform.position = new Vector3(-2f, 0, 6);
        }
        show = !show;
    }
}
