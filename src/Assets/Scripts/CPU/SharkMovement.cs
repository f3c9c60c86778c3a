/*
 * Controls a shark that wanders, charges the player's "Body", and dies by sinking. Each Update
 * casts a ray ahead of the current heading and kills the shark if the ray hits "floor" or hits
 * nothing. It then moves the shark according to its action, and on each timer tick may switch to
 * attack and choose a new heading. Nothing in this class moves action from attack or die back to
 * wander. Adjust keeps the sprite's facing and up/down image in step with each new heading.
 */
using UnityEngine;

public class SharkMovement : MonoBehaviour {

    public Sprite upsprt;
    public Sprite downsprt;
    /// <summary>
    /// Default sprite, restored when the heading is mostly horizontal.
    /// </summary>
    Sprite orign;
    public int moveint;
    SpriteRenderer spr;
    CpuMovement.MoveDetails md;
    public float Speed = 2;
    public float SpeedAtt = 2.5f;
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public string action = "wander";
    private CpuMovement movement = new CpuMovement();
    /// <summary>
    /// Allows one bite per attack heading; it is reset on each attack retarget.
    /// </summary>
    private bool attacked ;
    private bool dying;
    private Transform bdy;
    private shotHit charhp;
    // Start is called before the first frame update
    void Start() {
        spr = this.gameObject.GetComponentInChildren<SpriteRenderer>();
        orign = spr.sprite;
        md = movement.MouseAngle(this.transform.position + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0), this.transform.position);
        bdy = GameObject.Find("Body").transform;
        charhp = FindObjectOfType<shotHit>();
        tmk.Start(0.1f);
    }

    /// <summary>
    /// Repeated calls are ignored, so the one-time flip in Update happens only once.
    /// </summary>
    public void Die() {
        if (action == "die") { return; }
        action = "die";
        dying = true;
    }

    public void FastDie() {
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update() {

        RaycastHit hit;
        // The ray runs 1.8 units along the heading plus one unit of depth.
        if (Physics.Raycast(this.transform.position, md.moveVector + new Vector3(0, 0, 1),out hit ,1.8f)) {
            if (hit.transform.tag == "floor") {
                Die();
            }
        } else {
            Die();
        }
        if(action == "attack" && Vector3.Distance(bdy.position, this.transform.position) < 0.75f && !attacked) {
            charhp.DealDamage(75f, true); attacked = true;
        }
        if(action != "die") {
            var srp = Speed;
            if (action == "attack") {
                srp = SpeedAtt;
            }
            this.transform.position += md.moveVector * (srp * md.moveFactor * Time.deltaTime);
            if (spr.transform.position.y != 0) {
                // Eases the sprite's local offset back toward zero at rate 3 per second and snaps
                // it to zero once within 0.1.
                spr.transform.localPosition = Vector3.Lerp(spr.transform.localPosition, new Vector3(0, 0, 0), 3 * Time.deltaTime);
                var spry = spr.transform.localPosition.y;
                if (spry < 0) { spry = -spry; }
                if (spry < 0.1f) {
                    spr.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        } else{
            // While dying, the shark backs off at half speed and its sprite sinks 0.05 per frame;
            // below -1 it is scheduled for removal after 1.2 s.
            this.transform.position -= md.moveVector * ((Speed/2) * md.moveFactor * Time.deltaTime);
            spr.transform.localPosition += new Vector3(0, -0.05f, 0);
            if (dying)
            {
                spr.flipX = !spr.flipX;
                dying = false;
            }
            if(spr.transform.localPosition.y < -1) {
                Destroy(this.gameObject,1.2f);
            }
        }

        if (tmk.CheckStatus()) {
            if (Vector3.Distance(bdy.position, this.transform.position) < 7.5f && action != "die") {
                // Within 7.5 units, a hurt player always triggers an attack. At full health,
                // Random.Range(0,100) % 12 == 0 passes on 0, 12, …, 96, a 9-in-100 chance per
                // tick.
                if (charhp.hp < charhp.maxhp) { action = "attack"; }
                else if (Random.Range(0, 100) % 12 == 0) { action = "attack"; }
            }
            if (action == "wander") {
                md = movement.MouseAngle(this.transform.position + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0), this.transform.position);
                Adjust();
            } else if (action == "attack") {
                md = movement.MouseAngle(bdy.position, this.transform.position);
                Adjust();
                attacked = false;
            }
            // While attacking, the shark retargets every 2.5 s to track the player; otherwise
            // every 7.5 s.
            if (action != "attack") {
                tmk.Start(7.5f);
            } else {
                tmk.Start(2.5f);
            }
        }
        
    }

    public void Adjust() {
        if(md.moveVector.x > 0) {
            spr.flipX = true;
        } else {
            spr.flipX = false;
        }
        // The thresholds test the raw direction, e.g. a heading of 315 has y 0.5 and shows the up
        // sprite.
        if (md.moveVector.y > 0.15f) {
            spr.sprite = upsprt;
        } else if(md.moveVector.y < -0.15f) {
            spr.sprite = downsprt;
        } else {
            spr.sprite = orign;
        }
    }
}
