/*
 * On click, saves the game through SaveLoad to folderName + fileName and shows "Saved Game!". When
 * PlanetSelect.underworld is 20, it shows a refusal message instead, and without a PlanetSelect
 * nothing happens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class savegameStatus : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseDown() {
        PlanetSelect ps = FindObjectOfType<PlanetSelect>();
        SaveLoad sl = FindObjectOfType<SaveLoad>();
        notifyMessage nm = FindObjectOfType<notifyMessage>();
        if (ps != null) { 
            if (ps.underworld != 20) {
                if (sl != null) {
                    sl.SaveToFile(true, sl.folderName + sl.fileName);
                    nm.CreateMessage("Saved Game!", 0);
                }
                
            }
            else {
                nm.CreateMessage("Nothing can save you here! ", 0);
            }
        }
    }
}
