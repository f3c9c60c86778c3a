/*
 * On each timer tick it rolls a Chance-sized probability to spawn Prefab under Folliage. A spawn
 * happens only when tmd.Time exceeds 4 and at most 12 FinchMove objects exist, and rolls wait 10
 * to 30 seconds apart.
 */
using UnityEngine;
using static CustomText;

public class SpawnAtLocation : MonoBehaviour {

	private timeOfDay tmd;
	public GameObject Prefab;
	public string Type = "Bird";
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	public float Chance = 0.005f;
	private float total = 10000f;

	void Start () {
		tmd = FindObjectOfType<timeOfDay>();
		tmk.Start(0.1f);
	}

	void Update () {
		if(tmk.CheckStatus()) {
			if(UnityEngine.Random.Range(0f,total) > total - total*Chance) {
				if(tmd.Time > 4f) {
					if(FindObjectsOfType<FinchMove>().Length > 12) {
						tmk.Start(30f);
						return;
					}
					
					GameObject cloneMe = GameObject.Instantiate(Prefab,
							this.transform.position, Prefab.transform.rotation);
					cloneMe.transform.parent = GameObject.Find("Folliage").transform;
					tmk.Start(10f);
				} else {
					tmk.Start(15f);
				}
			} else {
				tmk.Start(10f);
			}
		}
	}

}
