/*
 * Steps a hut through its growth sprites about every 20 seconds. Once current reaches max, it
 * replaces itself with the finished prefab under Buildings.
 */
using UnityEngine;
using static CustomText;

public class GrowHut : MonoBehaviour {

	public Sprite[] sprites;
	public GameObject prefab;
	public Vector3 add;
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	public float max = 10f;
	public float current;
	public float increment = 0.1f;

	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		tmk.Start(Random.Range(0.1f, 0.5f));
	}

	void Update () {
		if(tmk.CheckStatus()) {
			current += increment;
			// Stage is clamped into the sprite array; with 3 sprites and current 5 of 10, sprite 1
			// shows.
			int stage = (int)((current/max) * sprites.Length);
			if(stage > sprites.Length-1) {
				stage = sprites.Length - 1;
			}
			if(stage < 0) {
				stage = 0;
			}
			this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[stage];
			if(current >= max) {
				Finish();
			}
			tmk.Start(20f + Random.Range(0.1f, 0.5f));
		}
	}
	public void Finish () {
		GameObject cloneMe = GameObject.Instantiate(prefab,
					this.transform.position + add, this.transform.rotation);
		cloneMe.transform.parent = GameObject.Find("Buildings").transform;
		Destroy(this.gameObject);
		}
}
