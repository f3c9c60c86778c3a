/*
 * Clicking this object resumes from the temporary save folder: if player.falData exists there,
 * LoadSpecific is flagged to load and the "block" scene is loaded; otherwise a "No File To Load"
 * notice appears.
 */
using UnityEngine;

public class LoadSavedGame : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseUp() {
		notifyMessage notice = FindObjectOfType<notifyMessage> ();

		PlanetSelect planetSelect = FindObjectOfType<PlanetSelect> ();
		if (planetSelect != null) {

			// With a PlanetSelect present, an underworld value of exactly 20 blocks loading;
			// without one the same load runs unchecked.
			if (planetSelect.underworld != 20) {
				LoadSpecific loadspec = FindObjectOfType<LoadSpecific> ();

				if (System.IO.File.Exists (loadspec.folderTemp + "player.falData")) {
					loadspec.loadFile = true;

					// DontDestroy keeps the LoadSpecific object through the scene load so the
					// loadFile flag reaches the new scene; it is added only if absent.
					if (loadspec.gameObject.GetComponent<DontDestroy> () == null) {
						loadspec.gameObject.AddComponent (typeof(DontDestroy));
					}
					UnityEngine.SceneManagement.SceneManager.LoadScene ("block");
				} else if (notice != null) {
					notice.CreateMessage (" No File To Load! ", 0);
				}
			} else if (notice != null) {
				notice.CreateMessage ("Nothing can save you here! ", 0);
			}
		} else {
			LoadSpecific loadspec = FindObjectOfType<LoadSpecific> ();

			if (System.IO.File.Exists (loadspec.folderTemp + "player.falData")) {
				loadspec.loadFile = true;

				if (loadspec.gameObject.GetComponent<DontDestroy> () == null) {
					loadspec.gameObject.AddComponent (typeof(DontDestroy));
				}
				UnityEngine.SceneManagement.SceneManager.LoadScene ("block");
			} else if (notice != null) {
				notice.CreateMessage (" No File To Load! ", 0);
			}
		}
	}
}
