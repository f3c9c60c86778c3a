/*
 * Plays the assigned Sound AudioSource whenever this object's collider is clicked.
 */
using UnityEngine;

public class PlayOnClick : MonoBehaviour {
    public AudioSource Sound;
    void Start() {

    }
    void Update() {

    }

    void OnMouseDown() {
        Sound.Play();
    }
    
}
