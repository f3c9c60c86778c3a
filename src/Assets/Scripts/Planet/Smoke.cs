using UnityEngine;

public class Smoke : MonoBehaviour {
	SpriteRenderer spr;
	Vector3 scale;
	Vector3 move;
	Color clr;

	// Start is called before the first frame update
	void Start() {
		spr = gameObject.GetComponent<SpriteRenderer> ();
		clr = spr.color;
		scale = transform.localScale;
		move = new Vector3 (Random.Range (-0.003f, 0.003f), Random.Range (0.001f, 0.01f), Random.Range (0.001f, 0.003f));
	}

	// Update is called once per frame
	void Update() {
		// Rates are scaled to 60 fps. Alpha falls 0.005 per frame, so a puff at full alpha fades
		// in about 200 frames (roughly 3.3 seconds) while it grows and drifts.
		clr.a -= 0.005f * (60 * Time.deltaTime);
		spr.color = clr;

		scale += new Vector3(0.0022f, 0.0022f) * (60 * Time.deltaTime);
		transform.localScale = scale;

		transform.position += move * (60 * Time.deltaTime);

		if(clr.a < 0.01f) {
			Destroy (gameObject, 0.01f);
		}

	}
}
