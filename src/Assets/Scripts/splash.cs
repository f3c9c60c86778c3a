/*
 * Plays this object's sound the first time it comes within 1.5 units of checkPoint and sets the
 * waves source volume to 0.6. The once flag keeps it from repeating.
 */
using UnityEngine;

public class splash : MonoBehaviour {
    public Transform checkPoint;
    bool once = false;
    public AudioSource waves;
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Vector3.Distance(transform.position, checkPoint.position) < 1.5f && once == false) {
            gameObject.GetComponent<AudioSource>().Play();
            once = true;
            waves.volume = 0.6f;
        }
    }
}
