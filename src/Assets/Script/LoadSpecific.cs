/*
 * Carries load settings between scenes and owns the temporary save folder, creating it on Start.
 */
using UnityEngine;

public class LoadSpecific : MonoBehaviour {

	public string FileName = "empty";
	public string FolderName = "empty";
	public bool loadFile = false;
	public bool pirate = false;
	public bool loadStars = false;
	public float fuel = 0;
	public float Sound = 0.5f;
	public float difficulty = 0;
	public string folderTemp = "SavedGames/tempSave/";
	bool end = false;
	// Use this for initialization
	void Start () {
		if (!System.IO.Directory.Exists (folderTemp)) {
				System.IO.Directory.CreateDirectory (folderTemp);
		}
	}

	/// <summary>
	/// Del empties the temporary folder only when no load from it is pending, meaning loadFile and
	/// loadStars are both false; subfolders are left alone.
	/// </summary>
	public void Del(){
			if (!loadFile && !loadStars) {
				string[] files = System.IO.Directory.GetFiles (folderTemp);

				foreach (string file in files) {
					System.IO.File.Delete(file);
				}
			}
	}

	// Update is called once per frame
	void Update () {

	}
}
