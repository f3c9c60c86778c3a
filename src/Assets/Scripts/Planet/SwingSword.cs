/*
 * Damages at most one target: each frame until a hit lands, three rays from children 0, 1 and 2,
 * shifted 4 units back on z, reach 5 units along the facing direction. A hit whose tag is in
 * hitsTag takes Damage through its UnitHealth, or the player's shotHit when it has none, and the
 * deal clip plays on SoundFX.
 */
using UnityEngine;

public class SwingSword : MonoBehaviour {
	public string[] hitsTag;
	public float Damage;
	public AudioClip deal;

	private bool hit;

	int reach = 5;

	Transform t1;
	Transform t2;
	Transform t3;
	Vector3 direction;

	// Start is called before the first frame update
	void Start() {
		t1 = transform.GetChild (0);
		t2 = transform.GetChild (1);
		t3 = transform.GetChild (2);
		direction = transform.forward;
	}
	// Update is called once per frame
	void Update() {
		if (!hit) {
			Vector3 modify = new Vector3 (0, 0, -4);

			// The direction reverses only at a y angle of exactly 180, and stays reversed
			// afterwards.
			if (transform.eulerAngles.y == 180) {
				direction = -transform.forward;
			}


			// This local shadows the hit flag, so the flag is written as this.hit.
			RaycastHit hit;
			UnitHealth statCode;
			if (Physics.Raycast (t1.position + modify, direction, out hit, reach)) {
				for (int i = 0; i < hitsTag.Length; i++) {
					if (hit.transform.tag == hitsTag [i]) {
						statCode = hit.transform.gameObject.GetComponent<UnitHealth> ();
						if (statCode != null) {
							statCode.DealDamage (Damage);
							this.hit = true;
						} else {
							FindObjectOfType<shotHit> ().DealDamage (Damage, true);
							this.hit = true;
						}
					}
				}
			}

			// Later rays count only if no earlier ray has hit.
			if (Physics.Raycast (t2.position + modify, direction, out hit, reach) && !this.hit) {
				for (int i = 0; i < hitsTag.Length; i++) {
					if (hit.transform.tag == hitsTag [i]) {
						statCode = hit.transform.gameObject.GetComponent<UnitHealth> ();
						if (statCode != null) {
							statCode.DealDamage (Damage);
							this.hit = true;
						} else {
							FindObjectOfType<shotHit> ().DealDamage (Damage, true);
							this.hit = true;
						}
					}
				}
			}

			if (Physics.Raycast (t3.position + modify, direction, out hit, reach) && !this.hit) {
				for (int i = 0; i < hitsTag.Length; i++) {
					if (hit.transform.tag == hitsTag [i]) {
						statCode = hit.transform.gameObject.GetComponent<UnitHealth> ();
						if (statCode != null) {
							statCode.DealDamage (Damage);
							this.hit = true;
						} else {
							FindObjectOfType<shotHit> ().DealDamage (Damage, true);
							this.hit = true;
						}
					}
				}
			}

			// The sound plays on the frame the hit is set; the flag then halts Update's work.
			if (this.hit && deal != null) {
				GameObject.Find ("SoundFX").GetComponent<AudioSource> ().clip = deal;
				GameObject.Find ("SoundFX").GetComponent<AudioSource> ().Play ();
			}
		}
	}
}
