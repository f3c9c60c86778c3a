/*
 * Spins the object around its forward axis by Speed degrees every frame once SetMove starts it,
 * clockwise when direction is true. While moving, each timer tick casts a 6.5 unit ray down the
 * parent's up axis and spawns a water ring on water, ocean or pond, or fire plus 5 player damage
 * on lava.
 */
using UnityEngine;

public class RotateWheel : MonoBehaviour {
	private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public bool notMoving = true;
    public float Speed = 3f;
    public bool direction;
    public GameObject waterRing;
    public GameObject fire;
    private shotHit playerHit;

    // Start is called before the first frame update
    void Start() {
        // The player is looked up only when fire is set, which the lava branch also requires.
        if (fire != null) {
            playerHit = FindObjectOfType<shotHit>();
        }
        tmk.Start(1f);
    }
    // Update is called once per frame
    void Update() {
        if (!notMoving) {
            if (tmk.CheckStatus()) {
                // Ground is tested only when a water ring is assigned, lava included.
                if (waterRing != null) {
                    RaycastHit hit;
                    if (Physics.Raycast(transform.position + new Vector3(0, 0.3f, 0.01f), -transform.parent.up, out hit, 6.5f)) {
                        if (hit.transform.tag == "water" || hit.transform.tag == "ocean" || hit.transform.tag == "pond") {
                            tmk.Start(0.3f);
                            Instantiate(waterRing, hit.point + new Vector3(0, 0.01f), waterRing.transform.rotation);
                        } else if (hit.transform.tag == "lava" && fire != null) {
                            tmk.Start(0.3f);
                            Instantiate(fire, hit.point + new Vector3(0, 0.5f, 0.1f), fire.transform.rotation);
                            playerHit.DealDamage(5, true);
                        }
                    }
                }
            }
            if (direction) {
                RotateRight();
            } else {
                RotateLeft();
            }
        }
    }
    public void SetMove(float speed, bool Direction) {
        notMoving = false;
        direction = Direction;
        Speed = speed;
        // A speed of 0 stops the wheel while keeping the new direction.
        if (speed == 0) {
            notMoving = true;
        }
    }
    void RotateRight() {
        transform.Rotate(Vector3.forward * -Speed);
    }
    void RotateLeft() {
        transform.Rotate(Vector3.forward * Speed);
    }
}
