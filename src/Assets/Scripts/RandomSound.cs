/*
 * Plays the object's AudioSource first after 7.55 s, then again at random gaps of 7.55 to 15 s.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour {
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

	void Start () {
        tmk.Start(7.55f);
	}
	
	void Update () {
		if(tmk.CheckStatus())
        {
            gameObject.GetComponent<AudioSource>().Play();
            tmk.Start(Random.Range(7.55f, 15f));
        }
	}
}
