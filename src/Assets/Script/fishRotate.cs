/*
 * Swings the fish, child 1 of this object, around this object's position toward random angles,
 * reversing direction each time it arrives, and removes the minigame once the robot's action turns
 * to "fishWait". Mouse entry starts followMouseRotate once.
 */
using UnityEngine;

public class fishRotate : MonoBehaviour {
	GameObject g;
	bool failed;
	public float maxRotate = 360;
	Vector3 axis = new Vector3(0,0,1);
	CustomText.TimeKeeper tk = new CustomText.TimeKeeper();
	public float speed;
	float targRotate;
	private bool started = false;
	// Use this for initialization
	void Start () {
		g = transform.GetChild(1).gameObject;
		tk.Start (0.1f);
		speed = -4;
	}

	private void OnMouseEnter() {
		if (!started) {
			transform.Find ("mouse").GetComponent<followMouseRotate> ().StartIt ();
			started = true;
		}
	}

	void FixedUpdate () {

		if (tk.CheckStatus ()) {
			// On arrival the sign of speed flips and a new target between 1 and maxRotate is set,
			// with a 1.2 second pause.
			if (!failed && RotateToPosition (targRotate, 10, g, transform, speed)) {
				speed *= -1;
				targRotate = Random.Range (1, maxRotate);
				tk.Start (1.2f);
			}
		}

		// When the first line is "waiting", action2 holds the state that counts; End writes to the
		// same field.
		string act = GameObject.Find ("roboProp").GetComponent<RotateAround> ().action;

		if (act == "waiting") {
			act = GameObject.Find ("roboProp").GetComponent<RotateAround> ().action2;
		}

		if (act == "fishWait") {
			Destroy (gameObject, 0.1f);
		}
	}

	public void End() {
		RotateAround rt = GameObject.Find ("roboProp").GetComponent<RotateAround> ();
		if(rt.action == "waiting"){
			rt.action2 = "fishWait";
		}else{
			rt.action = "fishWait";
		}
		Destroy (gameObject, 0.1f);
	}

	bool RotateToPosition(float arm, float diff, GameObject indexArm, Transform t, float spd){
		bool finished = false;

		// No wrap-around: at z 355 and target 5 the gap reads 350, so the fish keeps turning.
		float nextAngle = indexArm.transform.rotation.eulerAngles.z - arm;
		if (nextAngle < 0) {
			nextAngle *= -1;
		}

		if (nextAngle <= diff) {
			finished = true;
		} else {

			indexArm.transform.RotateAround (t.position, axis, spd * (60 * Time.deltaTime));
		}

		return finished;
	}
}
