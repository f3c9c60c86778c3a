/*
 * Clicking this object saves the world file, stores -1 under "UNDERWORLD" and moves
 * PlanetSelect.underworld one level up; a short timer then lets Update load the next scene. Levels
 * 0 to 12 load the "underworld" scene, anything else returns to the "block" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToSurface : MonoBehaviour
{
	bool clicked = false;
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	SaveLoad sv;
    // Start is called before the first frame update
    void Start()
    {
        sv = FindObjectOfType<SaveLoad> ();
        // Stopped here so Update waits until OnMouseUp starts the timer.
        tmk.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus()) {
        	PlanetSelect ps = FindObjectOfType<PlanetSelect> ();
        	int underworld = ps.underworld;

        	// Example: leaving level 3 stores 2 and loads the underworld; leaving level 0 stores
        	// -1, so the else branch returns to the surface and parks underworld at -100.
        	if(underworld >= 0 && underworld <= 12){
        		if (sv != null) {
					sv.SavePlayerInfo ("TOSURFACE", underworld);
				}

				SceneManager.LoadScene ("underworld");
			} else {

				if (sv != null) {
					sv.SavePlayerInfo ("TOSURFACE", -1);
				}

				GameObject cmra = GameObject.Find ("Camera");

				if (cmra != null) {
					cmra.GetComponent<dontDestroyLoad> ().Die ();
					ps.underworld = -100;
					SceneManager.LoadScene ("block");
				}
			}

			tmk.Stop();
        }
    }

    private void OnMouseUp() {
		if (!clicked) {
			clicked = true;
			PlanetSelect ps = FindObjectOfType<PlanetSelect> ();
			if (ps) ps.overrideUnderworld = false;
			shotHit springHit = FindObjectOfType<shotHit> ();

			int levelAbove = -1;
			if (ps) {
				levelAbove = ps.underworld - 1;

				// The move happens only while the player's shotHit hp is non-negative and a
				// SaveLoad exists.
				if (springHit && springHit.hp >= 0 && sv != null) {
					sv.SaveToFile (false, sv.folderName + sv.fileName);
					ps.underworld = levelAbove;
					sv.SavePlayerInfo ("UNDERWORLD", -1);
					tmk.Start (0.02f);
				}
			}
		}
    }
}
