/*
 * Acts as a door-like button. Hovering plays the "door" animation with the open clip, and leaving
 * returns to "New State" with the close clip. Releasing the click saves through any SaveLoad to
 * folderName + fileName. It then quits the application when exit is set, or calls died.DestroyDont
 * and loads the "intro" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayAnimation : MonoBehaviour {
    public AudioClip open;
    public AudioClip close;
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseOver() {
        gameObject.GetComponent<Animator>().Play("door");
    }


    void OnMouseEnter() {
        gameObject.GetComponent<AudioSource>().clip = open;
        gameObject.GetComponent<AudioSource>().Play();
    }
    void OnMouseExit() {
        gameObject.GetComponent<Animator>().Play("New State");
        gameObject.GetComponent<AudioSource>().clip = close;
        gameObject.GetComponent<AudioSource>().Play();
    }
    public bool exit;

    void OnMouseUp() {
        SaveLoad sl = FindObjectOfType<SaveLoad>();
        if (sl != null) {
            sl.SaveToFile(true, sl.folderName + sl.fileName);
        }
        if (exit) {
            Application.Quit();
        }
        else {
            new died().DestroyDont();
            SceneManager.LoadScene("intro");
        }
    }
}
