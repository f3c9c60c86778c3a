/*
 * Counts a tick every 0.7 seconds, showing progress out of 12. On the 13th tick it spawns Creature
 * at the ring and removes the ring.
 */
using UnityEngine;
using static CustomText;

public class SpawnRing : MonoBehaviour {

    public CircleProgress progress;
    public GameObject Creature;
	public SpriteRenderer sprite;
	public Color Clr;
	private float ticks;
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

	void Start () {
		sprite = this.transform.Find("soul").GetComponent<SpriteRenderer>();
		sprite.color = Clr;
		tmk.Start(0.1f);
	}

	void Update () {
		if(tmk.CheckStatus()) {
			ticks++;
			progress.Setup(ticks, 12f);
			if(ticks > 12f) {
				if(Creature != null) {
					GameObject.Instantiate(Creature, this.transform.position, Creature.transform.rotation);
					Destroy(this.gameObject);
				}
			} else {
				tmk.Start(0.7f);
			}
		}
	}
}
