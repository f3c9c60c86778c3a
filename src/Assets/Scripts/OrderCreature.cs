/*
 * Wandering creature that reacts to items released on it from the mouse. Apples buy time spent
 * following the Body object, chaos vases are traded one for one into order vases, and anything
 * else shows a bubble naming both wanted items. Every 3.5 seconds it picks its state and target,
 * sometimes swapping its hands' depth as a spin, and once leaving it drifts off and destroys
 * itself.
 */
using UnityEngine;
using static CustomText;

public class OrderCreature : MonoBehaviour {

	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	public GameObject eye;
	public GameObject handL;
	public GameObject handR;
	public GameObject Lightning;
	public float speed;

	/// <summary>
	/// Rest local positions captured in Start; they anchor the spin targets and the eye offsets.
	/// </summary>
	Vector3 HandLOrg;
	Vector3 HandROrg;
	Vector3 EyeOrg;
	Vector3 spinL;
	Vector3 spinR;
	CpuMovement cpu;
	Vector3 target;

	Transform player;

	CpuMovement.MoveDetails moveDetails;
	private notifyMessage nm;

	InventorySquares inv;
	MouseItem mi;
	bool mouseOver;
	float follow;
	string status;

	void Start () {
		inv = FindObjectOfType<InventorySquares>();
		HandLOrg = handL.transform.localPosition;
		HandROrg = handR.transform.localPosition;
		EyeOrg = eye.transform.localPosition;
		status = "move";
		mi = FindObjectOfType<MouseItem>();
		cpu = new CpuMovement();
		nm = FindObjectOfType<notifyMessage>();
		target = new Vector3(this.transform.position.x + Random.Range(-5, 5), this.transform.position.y + Random.Range(-5, 5), this.transform.position.z);
		moveDetails = cpu.MouseAngle(target, this.transform.position);
		tmk.Start(3.5f);
		Instantiate(Lightning, this.transform.position + new Vector3(0f, 1.8f, 0.1f), Lightning.transform.rotation);
	}
	/// <summary>
	/// Shifts the eye 0.2 toward the target when it is more than 3.5 units away on x, otherwise
	/// centres it.
	/// </summary>
	public void CorrectPosition() {
		float xOffset = transform.position.x - target.x;
		float xDistance = xOffset;
		if(xDistance < 0) {
			xDistance *= -1f;
		}
		if(xDistance > 3.5f) {
			if(xOffset > 0f) {
				eye.transform.localPosition = EyeOrg + new Vector3(-0.2f, 0f, 0f);
			} else {
				eye.transform.localPosition = EyeOrg + new Vector3(0.2f, 0f, 0f);
			}
		} else {
			eye.transform.localPosition = EyeOrg;
		}
	}

	private void OnMouseOver() {
		mouseOver = true;
		mi.capture = true;
	}
	private void OnMouseExit() {
		mouseOver = false;
		mi.capture = false;
	}

	private void Update() {
		if(Input.GetMouseButtonUp(0) && mouseOver) {
			if(mi.ItemName == "apple") {
				// Each apple gives three ticks of following, so 2 apples give 6 ticks, about 21
				// seconds.
				follow = mi.quantity * 3f;
				mi.quantity = 0;
				FindObjectOfType<notifyMessage>().CreateMessage("Gift Accepted! ", 0f);
			} else if(mi.ItemName == "chaosvase") {
				int count = mi.quantity;
				mi.quantity = 0;
				FindObjectOfType<notifyMessage>().CreateMessage("Trade Accepted! ", 0f);
				for(int t = 0; t < count; t++) {
					Instantiate(inv.GetMagneticItem("ordervase",1),
							this.transform.position, this.transform.rotation);
				}
			} else {
				nm.CreateBubble(new string[]{"apple","chaosvase"},false,null);
			}
			// The held item is reset after every release on the creature, refused ones included.
			mi.Reset();
		}
		if(tmk.CheckStatus()) {
			if(follow > 0f) {
				status = "follow";
				follow--;
			} else {
				follow = 0f;
				// Values 91 to 99 give about a 9% chance per tick, once follow time is used up, to
				// start leaving.
				if(Random.Range(0,100) > 90) {
					status = "leave";
				}
			}
			if(status == "leave") {
				target = new Vector3(0f, 2f, -3f);
			}
			if(status == "follow") {
				target = GameObject.Find("Body").transform.position;
				moveDetails = cpu.MouseAngle(target, this.transform.position);
				CorrectPosition();
			}
			if(status == "move") {
				target = new Vector3(this.transform.position.x + Random.Range(-5, 5), this.transform.position.y + Random.Range(-5, 5), this.transform.position.z);
				moveDetails = cpu.MouseAngle(target, this.transform.position);
				CorrectPosition();				
			}
			if(status == "back") {
				status = "move";
			}
			// About 39% of ticks start a spin: each hand's target becomes the other hand's rest
			// position, with depths pushed 0.2 apart.
			if(Random.Range(0,100) > 60) {
				if((status != "spin") && (status != "leave")) {
					status = "spin";
					spinL = HandROrg + new Vector3(0f,0f,0.2f);
					spinR = HandLOrg - new Vector3(0f,0f,0.2f);
					handL.transform.localPosition += new Vector3(0f,0f,0.2f);
					handR.transform.localPosition -= new Vector3(0f,0f,0.2f);
				}
			}
			tmk.Start(3.5f);
		}
		if((status == "spin") || (status == "back")){
			handL.transform.localPosition = Vector3.Lerp(handL.transform.localPosition,spinL,speed * Time.deltaTime*3f);
			handR.transform.localPosition = Vector3.Lerp(handR.transform.localPosition,spinR,speed * Time.deltaTime*3f);
		}

		float handGap = handL.transform.localPosition.x - HandROrg.x;
		if(handGap < 0f) {
			handGap *= -1f;
		}
		// Once the left hand's x is within 0.1 of the right hand's rest, targets switch back to
		// the hands' own rests and status becomes back, which the next tick turns into move.
		if((handGap < 0.1f) && (status == "spin")) {
			spinL = HandLOrg - new Vector3(0f,0f,0.2f);
			spinR = HandROrg + new Vector3(0f,0f,0.2f);
			handL.transform.localPosition -= new Vector3(0f,0f,0.2f);
			handR.transform.localPosition += new Vector3(0f,0f,0.2f);
			status = "back";
		}

		if(status != "leave") {
			this.transform.position += moveDetails.moveVector * (speed * moveDetails.moveFactor * Time.deltaTime);
		} else {
			// Leaving adds the target (0, 2, -3) per second, so z falls 3 units a second until it
			// passes -20.
			if(this.transform.position.z < -20f) {
				Destroy(this.gameObject);
			}
			this.transform.position += target * Time.deltaTime;
		}
	}




}
