/*
 * After 0.14 seconds, copies planetInfo from the "planet" object's PlanetSelect into the child
 * "OnlyText" CustomText and resets it, then stops the timer.
 */
using UnityEngine;

public class loadPlanet : MonoBehaviour {
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	// Use this for initialization
	void Start () {
		tmk.Start(0.14f);
	}

	// Update is called once per frame
	void Update () {

		if (tmk.CheckStatus ()) {
			GameObject plnt = GameObject.Find ("planet");
			if (plnt != null) {
				transform.Find ("OnlyText").GetComponent<CustomText> ().Text = plnt.GetComponent<PlanetSelect> ().planetInfo;
				transform.Find ("OnlyText").GetComponent<CustomText> ().Reset ();
			}
			tmk.Stop (true);
		}


	}
}
