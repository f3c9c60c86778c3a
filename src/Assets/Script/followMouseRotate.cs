/*
 * Runs the catch minigame: StartIt spends one bait, shows it, and copies the hooked fish's
 * difficulty and motion into fishRotate; Update then turns this marker toward the mouse around its
 * parent. While the marker is over 0.3 units from the fish it turns red, escape time builds and
 * the Chance sprite grows toward full size and red; every 0.125 seconds after a 0.7 second grace
 * the fish may escape.
 */
using UnityEngine;

public class followMouseRotate : MonoBehaviour {
	float lastTime = -1;
	float totalTime;
	float difficult = 3.5f;
	public GameObject Chance;
	bool check = true;
	Vector3 axis = new Vector3(0,0,1);
	bool start = false;
	bool fishCatchable = false;
	bool greenSafe = false;
	float spd = 12;
	GameObject fish;
	fishRotate frotate;
	CustomText.TimeKeeper timeKeeper;
	int baitNumber = 0;
	public GameObject Bait;

	// Use this for initializations
	void Start () {
		
	}

	public void StartIt() {
		ItemSlot baitSlot = GameObject.Find ("poleUpgrade").GetComponentInChildren<ItemSlot> ();
		string baitName = baitSlot.Name;
		baitSlot.RemoveQuantity (1);
		GameItem itemFind = FindObjectOfType<ItemLibrary> ().GetItemByName (baitName);

		if (itemFind != null) {
			Bait.GetComponent<SpriteRenderer> ().sprite = itemFind.InventoryImage;
			if (itemFind.ColorOver == true) {
				Bait.GetComponent<SpriteRenderer> ().color = itemFind.Color;
			}
		}

		baitNumber = FindObjectOfType<fishWater> ().getBaitNumber ();
		timeKeeper = new CustomText.TimeKeeper();
		RotateAround robot = FindObjectOfType<RotateAround> ();
		string fishStr = "";
		// Which line holds the fish follows the robot state: "waiting" means the second line.
		if (robot.action != "waiting") {
			fishStr = "line (1)";
		} else {
			fishStr = "line2 (1)";
		}
		fish = GameObject.Find (fishStr).GetComponent<ThrowLine> ().SetFish ();
		frotate = transform.parent.GetComponent<fishRotate>();
		fishInfo info = fish.GetComponent<fishInfo>();

		difficult = info.diff;
		frotate.speed = info.speed;
		frotate.maxRotate = info.maxRotate;

		start = true;
		timeKeeper.Start (0.7f);
	}

	// Update is called once per frame
	void Update () {
		if (start) {
			float angle = MouseAngle ();


			if (RotateToPosition (angle, 2, this.gameObject, this.gameObject.transform.parent, spd)) {
				check = true;
			}

			// Escape roll example: with bait 5, minus is 15, so at difficult 3.5 the threshold 250
			// + 15 - (totalTime + 3.5) stays above 250 until totalTime passes 11.5 seconds; at
			// 31.5 seconds it is 230, about an 8% chance per roll.
			float diffMinus = 250;
			float minus = 20 - baitNumber;
			float total = difficult + totalTime - minus;

			if (lastTime < 0) {
				lastTime = Time.time;
			}
			if (Vector3.Distance (transform.position, transform.parent.GetChild(1).transform.position) > 0.3f) {
				gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 0, 0, 1);
				if (fishCatchable) {
					// lastTime is refreshed every frame, so this adds one frame's time while the
					// marker is off the fish.
					totalTime += Time.time - lastTime;
				}

				if (Chance != null) {
					if (fishCatchable) {
						Chance.transform.localScale = Vector3.Lerp (Chance.transform.localScale, new Vector3 (1, 1, 1), (total) * Time.deltaTime / 10);
						Chance.GetComponent<SpriteRenderer> ().color = Color.Lerp (Chance.GetComponent<SpriteRenderer> ().color, new Color (1, 0, 0), (total) * Time.deltaTime / 10);
					}
				}

				greenSafe = false;
			} else {
				greenSafe = true;
				gameObject.GetComponent<SpriteRenderer> ().color = new Color (0, 1, 0, 1);
			}

			if (timeKeeper.CheckStatus ()) {
				fishCatchable = true;
				if(Random.Range(0, diffMinus) > diffMinus + minus - (totalTime + difficult) && !greenSafe){
					transform.parent.GetComponent<fishRotate> ().End ();
					FindObjectOfType<notifyMessage> ().CreateMessage ("Fish Escaped! ", 0);
				}
				timeKeeper.Start (0.125f);
			}

			lastTime = Time.time;
		}
	}

	public float MouseAngle(){
		float angle = 0f;

		// Atan2(x, y) measures clockwise from screen up; the result becomes a counterclockwise 0
		// to 360 angle like Unity's z rotation, so a mouse right of centre gives 270 and left
		// gives 90.
		Vector2 dir = (Vector2)Input.mousePosition - new Vector2(Screen.width / 2f, Screen.height / 2f);
		angle = Mathf.Atan2(dir.x, dir.y);
		float vAngle = angle * Mathf.Rad2Deg;
		if(vAngle > 0){
			angle = 360 - vAngle;
		}else{
			angle = vAngle * -1f;
		}

		return angle;
	}

	public float MouseAngle(Vector3 plyer, Vector3 arrow){
		float angle = 0f;

		Vector2 dir = new Vector3(plyer.x, plyer.y) - new Vector3(arrow.x, arrow.y);
		angle = Mathf.Atan2 (dir.x,dir.y );
		float vAngle = angle * Mathf.Rad2Deg;

		if (vAngle > 0) {
			angle = 360 - vAngle;
		} else {
			angle = vAngle * -1f;
		}

		return angle;
	}

	bool RotateToPosition(float arm, float diff, GameObject indexArm, Transform t, float spd){
		bool finished = false;

		float total = indexArm.transform.rotation.eulerAngles.z; 
		float nextAngle = total - arm;
		if (nextAngle < 0) {
			nextAngle *= -1;
		}

		// The passed speed is replaced: direction comes from which angle is larger, except across
		// zero, where z above 270 with a target below 90 turns positive and the reverse turns
		// negative.
		if (total > arm) {
			spd = -12f;
		} else {
			spd = 12;
		}
		if (total > 270 && total < 360) {
			if (arm < 90) {
				spd = 12f;
			}
		} else if (total < 90 && arm > 270 && arm < 360) {
			spd = -12f;
		}

		// Speed grows with the gap: a 90 degree gap gives 1 + 0.5 * 12 = 7 degrees per frame at 60
		// fps.
		if (spd > 0) {
			spd = 1f + (nextAngle / 180f) * spd;
		} else {
			spd = (nextAngle / 180f) * spd - 1;
		}

		if (nextAngle <= diff) {
			finished = true;
		} else {
			indexArm.transform.RotateAround (t.position, axis, spd * (60 * Time.deltaTime));
		}

		return finished;
		}
}
