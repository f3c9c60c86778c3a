using System;
using UnityEngine;

/// <summary>
/// Drives both arms through string-keyed animation states for mining, chopping, fishing, harvesting
/// and swinging. It also creates pistols and staffs in the hands.
/// </summary>
public class RotateAround : MonoBehaviour {
    public ToolUse PickObj;
    public ToolUse AxeObj;
    public Transform Point;
    public Transform Point2;
    public Transform PointRight;
    public Transform PointLeft;
    public GameObject RightArm;
    public GameObject LeftArm;
    public GameObject Rfarm;
    public GameObject Lfarm;
    public AudioClip[] axAud; // An array for chopping sounds.
    public AudioClip[] pkAud; // An array for mining sounds.
    public float speed = 0;
    [SerializeField]
    float arbitSpd = 60; // This is the speed that all animations that use a fixed speed variable will have. Animations that need a lot of speed will use a multiplier of this speed.
    [SerializeField]
    public float boost = 0; // This goes into the movement calculations to boost the rotation speed of the arms and farms.
    [SerializeField]
    float hvEnergy = 0.3f; // This is the amount of energy a player uses for each harvest action.
    [SerializeField]
    float bgEnergy = 0.6f; // Not yet in use. This will be the amount of energy a player uses for each build action.
    [SerializeField]
    public string fresh = "true"; // This determines if we are going fishing in fresh water or ocean water
    public bool Scene; // This determines if we are in the default scene or in a player build scene. This is intended to remove physics from the scene when we are building.
    public GameObject Pick; // This is the pick we hold in our right hand.
    public GameObject PickL; // This is the pick we hold in our left hand.
    public GameObject axe; // This is the axe we hold in our right hand.
    public GameObject axeL; // This is the axe we hold in our left hand.
    public GameObject Fishing; // This is the fishing rod we hold in our right hand.
    public GameObject Fishing2; // This is the fishing rod we hold in our left hand.
    public GameObject sword;
    public GameObject wood;
    private GameObject heldWeapon;
    public GameObject pistol;
    public Staff[] StaffCollection; // This is the collection of different staffs a player might want to use.
    public Vector3 pstL; // This is Left position of a pistol(?)
    public Vector3 pstR; // This is Right position of a pistol(?)
    public Vector3 swing; // This is where we should position a weapon in the right hand if it starts out not being in the right hand.
    public Vector3 swingl; // This is where we should position a weapon in the left hand if it starts out not being left.
    public Vector2[] RightArmLoc; // The right arms desired rotation value.
    public Vector2[] LeftArmLoc; // The left arms desired rotation value.
    public string action = "waiting"; // This keeps track of the action of the right arm and farm.
    public string action2 = "waiting"; // This keeps track of the action of the left arm and farm.
    /// <summary>
    /// Shared by both arms. Whichever arm last took a tool decides the strike sound and whether
    /// "empty" resets the fishing bobs.
    /// </summary>
    private string toolInUse = ""; // We record the item in use in this value
    private Vector3 axis;
    private Vector3 orgl_bob;
    private Vector3 orgl_act;
    private Vector3 orgr_bob;
    private Vector3 orgr_act;
    private Vector3 fishOrr;
    private Vector3 fishOrl;
    private Vector3 lineOrgl;
    private Vector3 lineOrgr;
    private Vector3 tlOrgr;
    private Vector3 tlOrgl;
    private Vector3 OrgAr;
    private Vector3 OrgAl;
    private Vector3 OrgPr;
    private Vector3 OrgPl;
    private MouseItem mi;
    private AudioSource asc; //This is the audio set to a gameobject to help play audio.
    private float count;
    private int index;
    /// <summary>
    /// Shared by both arms and reset to 0 whenever either arm goes "empty".
    /// </summary>
    private int strikeCount;
    private bool movable;
    private bool movable2;
    private Consume csm;
    private GameObject line;
    private GameObject line2;
    private GameObject tLine;
    private GameObject tLine1;
    private MoveBlockScene moveBlock;// This is the script that moves our avatar to interact with the land and the water blocks during tools use.
    private GameObject f1;
    private GameObject f2;
    private GameObject b1;
    private GameObject b2;
    private ItemSlot weapon;

    void Start() {
        // An object named "EquipWeapon" must exist at Start; its Name chooses the swing weapon.
        weapon = GameObject.Find("EquipWeapon").GetComponent<ItemSlot>();
        csm = FindObjectOfType<Consume>();
        f1 = GameObject.Find("fishingbob");
        f2 = GameObject.Find("fishingbob2");
        b1 = GameObject.Find("activeBob");
        b2 = GameObject.Find("activeBob2");
        // The active bob positions are recorded before the offset below, so orgr_act and orgl_act
        // hold their placed positions.
        if (f2 != null) {
            orgl_bob = f2.transform.localPosition;
        }
        if (f1 != null) {
            orgr_bob = f1.transform.localPosition;
        }
        if (b1 != null) {
            orgr_act = b1.transform.localPosition;
        }
        if (b2 != null) {
            orgl_act = b2.transform.localPosition;
        }
        if (b2 != null) {
            // Active bobs are parked 100 units in x and 20 in z until a cast moves them back.
            b2.transform.localPosition = orgl_act + new Vector3(100f, 0f, 20f);
        }
        if (b1 != null) {
            b1.transform.localPosition = orgr_act + new Vector3(100f, 0f, 20f);
        }
        mi = FindObjectOfType<MouseItem>();
        // We set the orientation values of all the items that need to remain in line with the farms
        action = "waiting";
        action2 = "waiting";
        axis = new Vector3(0, 0, 1);
        // Each tool is parked 100 units along local x. OrgAr, OrgPr, OrgAl, OrgPl, fishOrr and
        // fishOrl are captured after this, so restoring them parks the tool again, while
        // subtracting 100 brings it to hand.
        Pick.transform.localPosition += new Vector3(100f, 0f, 0f);
        PickL.transform.localPosition += new Vector3(100f, 0f, 0f);
        axe.transform.localPosition += new Vector3(100f, 0f, 0f);
        axeL.transform.localPosition += new Vector3(100f, 0f, 0f);
        Fishing.transform.localPosition += new Vector3(100f, 0f, 0f);
        fishOrr = Fishing.transform.localPosition;
        Fishing2.transform.localPosition += new Vector3(100f, 0f, 0f);
        fishOrl = Fishing2.transform.localPosition;
        asc = this.gameObject.GetComponent<AudioSource>(); // Get the audio source attached to this gameobject.
        line = GameObject.Find("line");
        line2 = GameObject.Find("line2");
        tLine = GameObject.Find("line (1)");
        tLine1 = GameObject.Find("line2 (1)");
        if (tLine != null) {
            tlOrgr = tLine.transform.localPosition;
        }

        if (tLine1 != null) {
            tlOrgl = tLine1.transform.localPosition;
        }
        if (line != null) {
            lineOrgr = line.transform.localPosition;
        }

        if (line2 != null) {
            lineOrgl = line2.transform.localPosition;
        }
        OrgAr = axe.transform.localPosition;
        OrgAl = axeL.transform.localPosition;
        OrgPr = Pick.transform.localPosition;
        OrgPl = PickL.transform.localPosition;
        GameObject mainCamera = GameObject.Find("Main Camera");
        if (mainCamera != null) {
            moveBlock = mainCamera.GetComponent<MoveBlockScene>();
        }
        // Added to the magnitude of every rotation rate. Example: movement level 10 gives boost
        // 0.5.
        boost = FindObjectOfType<Consume>().GetLevel("movement") / 20f;
    }

    /// <summary>
    /// Fires a pistol toward tar from the right hand when dir is true, else from the left.
    /// </summary>
    public void CreatePistol(bool dir, Vector3 tar) {
        if(csm != null) { 
        csm.EyeOpen();
        }// Shows the consume UI
        float time = 0f;
        FireFlintLock flay = null;
        if (heldWeapon != null) {
            flay = heldWeapon.GetComponent<FireFlintLock>();
        }
        // A held pistol is reused only if it was made for the same side, tracked by pistDir, and
        // has a FireFlintLock. Otherwise it is replaced.
        if (heldWeapon == null || pistDir != dir || flay == null) {
            pistDir = dir;
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            if (dir) {
                heldWeapon = Instantiate(pistol, Rfarm.transform.position, pistol.transform.rotation);
                flay = heldWeapon.GetComponent<FireFlintLock>();
                if (flay != null) {
                    // Only the right-hand pistol has its rotation zeroed. The fire offset is
                    // mirrored as ±0.37 in x.
                    heldWeapon.transform.eulerAngles = new Vector3(0, 0, 0);
                    heldWeapon.transform.parent = transform;
                    heldWeapon.transform.localPosition = new Vector3(1.05f, 0.4f, -0.2f);
                    flay.setTarget = true;
                    flay.target = tar;
                    flay.time = time;
                    flay.Fire(new Vector3(0.37f, 0.1f, 0));
                }
            } else {
                heldWeapon = Instantiate(pistol, Lfarm.transform.position, pistol.transform.rotation);
                flay = heldWeapon.GetComponent<FireFlintLock>();
                if (flay != null) {
                    heldWeapon.transform.parent = transform;
                    heldWeapon.transform.localPosition = new Vector3(-1.15f, 0.4f, -0.2f);
                    flay.setTarget = true;
                    flay.target = tar;
                    flay.time = time;
                    flay.Fire(new Vector3(-0.37f, 0.1f, 0));
                }
            }
        } else {
            if (dir) {
                flay = heldWeapon.GetComponent<FireFlintLock>();
                if (flay != null) {
                    heldWeapon.transform.eulerAngles = new Vector3(0, 0, 0);
                    heldWeapon.transform.parent = transform;
                    heldWeapon.transform.localPosition = new Vector3(1.05f, 0.4f, -0.2f);
                    flay.setTarget = true;
                    flay.target = tar;
                    flay.time = time;
                    flay.Fire(new Vector3(0.37f, 0.1f, 0));
                }
            } else {
                flay = heldWeapon.GetComponent<FireFlintLock>();
                if (flay != null) {
                    heldWeapon.transform.parent = transform;
                    heldWeapon.transform.localPosition = new Vector3(-1.15f, 0.4f, -0.2f);
                    flay.setTarget = true;
                    flay.target = tar;
                    flay.time = time;
                    flay.Fire(new Vector3(-0.37f, 0.1f, 0));
                }
            }
        }
    }

    public void SetStaff(string staffName, bool dir, Vector3 tar) { // Call this function to set a staff in the player's hands.
        // The held weapon is removed first. Each staff whose name matches is created and used, and
        // a name with no match leaves the hands empty.
        RemoveW();
        if (StaffCollection != null) {
            if (StaffCollection.Length != 0) { // This scans the staff collection and selects the one the player specifices.
                foreach (Staff stf in StaffCollection) {
                    if (stf.staffName == staffName) {
                        heldWeapon = Instantiate(stf.objStaff, new Vector3(0, 0, 0), stf.objStaff.transform.rotation);
                        if (dir) {
                            heldWeapon.transform.parent = transform;
                            heldWeapon.transform.localPosition = new Vector3(0.88f, 0.4f, -0.1f);
                        } else {
                            heldWeapon.transform.parent = transform;
                            heldWeapon.transform.localPosition = new Vector3(-1.03f, 0.4f, -0.1f);
                            if (staffName == "dragonstaff") {
                                // The dragon staff sprite is mirrored when held in the left hand.
                                heldWeapon.GetComponent<SpriteRenderer>().flipX = true;
                            }
                        }
                        UseStaff(stf, tar);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the z rotation, 0–360 degrees, that points up-facing art from arrow toward plyer;
    /// 57.2958 converts radians to degrees. Example: plyer straight above arrow gives 0, to its
    /// left 90, to its right 270, below it 180.
    /// </summary>
    public float StaffAngle(Vector3 plyer, Vector3 arrow) {
        float angle = 0;
        Vector2 direction = new Vector2(plyer.x, plyer.y) - new Vector2(arrow.x, arrow.y);
        angle = Mathf.Atan2(direction.x, direction.y);
        float angle2 = angle * 57.2958f;
        if (angle2 > 0) {
            angle = 360 - angle2;
        } else {
            angle = angle2 * -1;
        }
        return angle;
    }

    /// <summary>
    /// Every staff needs Order and Chaos both at or above its costs. Costs are subtracted and
    /// floored at 0, a name not listed here does nothing, and heldWeapon must already be set, as
    /// SetStaff does.
    /// </summary>
    public void UseStaff(Staff stf, Vector3 tar) {
        CpuMovement cp = new CpuMovement();
        if (stf.staffName == "dragonstaff") {
            // this fires an arrow from the staff toward the target
            if (stf.Effect != null) {
                if (csm.Order >= stf.Order && csm.Chaos >= stf.Chaos) {
                    GameObject pro = Instantiate(stf.Effect, heldWeapon.transform.position + new Vector3(0, 0.4f, 0), stf.Effect.transform.rotation);
                    pro.GetComponent<shotArrow>().trg = cp.MouseAngle(tar, transform.position).moveVector;
                    // The arguments go target first, so the arrow faces from the player toward
                    // tar.
                    float angl = StaffAngle(tar, transform.position);
                    pro.transform.eulerAngles = new Vector3(0f, 0f, angl);
                    // The sound object is parented to the projectile so it travels with it.
                    Instantiate(stf.AudioObj, heldWeapon.transform.position, stf.Effect.transform.rotation).transform.parent = pro.transform;
                    csm.Order -= stf.Order;
                    if (csm.Order < 0) { csm.Order = 0; }
                    csm.Chaos -= stf.Chaos;
                    if (csm.Chaos < 0) { csm.Chaos = 0; }
                } else {
                    FindObjectOfType<notifyMessage>().CreateMessage("Not Enough Order OR Chaos! ", 0);
                }
            }
        } else if (stf.staffName == "orderstaff") {
            // this creates the staff's effect at the target point.
            if (stf.Effect != null) {
                if (csm.Order >= stf.Order && csm.Chaos >= stf.Chaos) {
                    // The ray starts 10 units below the staff's z at the target's x and y and runs
                    // 50 units along +z. Costs are paid only when it hits.
                    tar.z = heldWeapon.transform.position.z - 10;
                    RaycastHit hit; // The raycast will help us fire a projectile at the target firing direction
                    if (Physics.Raycast(tar, Vector3.forward, out hit, 50)) {
                        Instantiate(stf.Effect, hit.point + new Vector3(0, 4f, 0), stf.Effect.transform.rotation);
                        csm.Order -= stf.Order;
                        if (csm.Order < 0) { csm.Order = 0; }
                        csm.Chaos -= stf.Chaos;
                        if (csm.Chaos < 0) { csm.Chaos = 0; }
                    }
                } else {
                    FindObjectOfType<notifyMessage>().CreateMessage("Not Enough Order OR Chaos! ", 0);
                }
            }
        } else if (stf.staffName == "chaosstaff") {
            // this fires a blast of chaos into a target unit or object. Deals 80 damage if a unit, harvests the item instantly if an object
            if (stf.Effect != null) {
                if (csm.Order >= stf.Order && csm.Chaos >= stf.Chaos) {
                    // Same as the order staff but starting 30 units back, with the effect moved
                    // 0.5 toward negative z.
                    tar.z = heldWeapon.transform.position.z - 30;
                    RaycastHit hit; // The raycast will help us fire a projectile at the target firing direction
                    if (Physics.Raycast(tar, Vector3.forward, out hit, 50)) {
                        Instantiate(stf.Effect, hit.point + new Vector3(0, 0f, -0.5f), stf.Effect.transform.rotation);
                        // Tagged units take 80 damage. Anything else is harvested if it has a
                        // HarvestableItem.
                        if (hit.transform.tag == "enemy" || hit.transform.tag == "neutral" || hit.transform.tag == "build") {
                            UnitHealth uih = hit.transform.gameObject.GetComponent<UnitHealth>();
                            if (uih != null) {
                                uih.DealDamage(80);
                            }
                        } else {
                            HarvestableItem hvi = hit.transform.gameObject.GetComponent<HarvestableItem>();
                            if (hvi != null) {
                                hvi.Harvest();
                            }
                        }
                        csm.Order -= stf.Order;
                        if (csm.Order < 0) { csm.Order = 0; }
                        csm.Chaos -= stf.Chaos;
                        if (csm.Chaos < 0) { csm.Chaos = 0; }
                    }
                } else {
                    FindObjectOfType<notifyMessage>().CreateMessage("Not Enough Order OR Chaos! ", 0);
                }
            }
        } else if (stf.staffName == "redstaff") {
            if (stf.Effect != null) {
                if (csm.Order >= stf.Order && csm.Chaos >= stf.Chaos) {
                    GameObject pro = Instantiate(stf.Effect, heldWeapon.transform.position + new Vector3(0f, 0f, -0.1f), stf.Effect.transform.rotation);
                    pro.GetComponent<ShotSpin>().trg = cp.MouseAngle(tar, transform.position).moveVector;
                    Instantiate(stf.AudioObj, heldWeapon.transform.position, stf.Effect.transform.rotation).transform.parent = pro.transform;
                    csm.Order -= stf.Order;
                    if (csm.Order < 0) { csm.Order = 0; }
                    csm.Chaos -= stf.Chaos;
                    if (csm.Chaos < 0) { csm.Chaos = 0; }
                } else {
                    FindObjectOfType<notifyMessage>().CreateMessage("Not Enough Order OR Chaos! ", 0);
                }
            }
        }
    }

    /// <summary>
    /// Serializable so StaffCollection can be filled in the Inspector.
    /// </summary>
    [Serializable]
    public class Staff {

        public string staffName;
        public int Order;
        public int Chaos;
        public GameObject objStaff;
        public GameObject Effect;
        public GameObject AudioObj;

    }

    public void RemoveW() {
        if (heldWeapon != null) {
            Destroy(heldWeapon);
        }
    }

    private bool pistDir = false;
    /// <summary>
    /// Runs both arms' state machines each physics step. The checks are sequential ifs, so a state
    /// set by one block is handled by any later matching block in the same step. Example: pick0
    /// becomes pick1 and starts rotating at once.
    /// </summary>
    private void FixedUpdate() {
        //Set moveable to true
        movable = true;
        movable2 = true;
        //This is where we handle the idle actions
        if (action == "empty") {
            //if the action is empty then get ready to give them the waiting action
            movable = true;
            // In a build scene (Scene true) the line and rod are left where they are.
            if (!Scene) {
                line.transform.localPosition = lineOrgr;
                Fishing.transform.localPosition = fishOrr;
            }
            Pick.transform.localPosition = OrgPr;
            axe.transform.localPosition = OrgAr;
            if (toolInUse == "fs") { //if our item in use is the fishing pole
                b1.transform.localPosition = orgr_act + new Vector3(100f, 0f, 20f);
                f1.transform.localPosition = orgr_bob;
            }
            // heldWeapon is shared, so it is kept while the other arm's state contains "swing".
            if (heldWeapon != null) {
                if (!action2.Contains("swing")) {
                    Destroy(heldWeapon);
                }
            }
            action = "waiting";
            mi.harvesting = false;
            strikeCount = 0;
        }
        if (action2 == "empty") {
            //if the action is empty then get ready to give them the waiting action
            movable2 = true;
            if (!Scene) {
                line2.transform.localPosition = lineOrgl;
                Fishing2.transform.localPosition = fishOrl;
            }
            PickL.transform.localPosition = OrgPl;
            axeL.transform.localPosition = OrgAl;
            if (toolInUse == "fs") {
                b2.transform.localPosition = orgl_act + new Vector3(100f, 0f, 20f);
                f2.transform.localPosition = orgl_bob;
            }
            if (heldWeapon != null) {
                if (!action.Contains("swing")) {
                    Destroy(heldWeapon);
                }
            }
            action2 = "waiting";
            mi.harvesting = false;
            strikeCount = 0;
        }

        //This is where we give both arms their idle actions
        if (action == "waiting" && movable == true) {
            // Idle rest angles: right arm 350, left arm 10, right forearm 40, left forearm 330.
            RotateToPosition(350, 10, RightArm, Point, -speed * 2);
        }
        if (action2 == "waiting" && movable2 == true) {
            RotateToPosition(10, 10, LeftArm, Point2, speed * 2);
        }

        //This is where the farms receive the call to go to idle even though this point in the list may not be called as often as the arm actions
        if (action == "waiting") {
            RotateToPosition(40, 10, Rfarm, PointRight, speed * 2);
        }
        if (action2 == "waiting") {
            RotateToPosition(330, 10, Lfarm, PointLeft, -speed * 2);
        }

        //This if statement is where the pick is grabbed and the animation for axing begins
        if (action == "pick0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            Pick.transform.localPosition -= new Vector3(100f, 0f, 0f);
            action = "pick1";
            toolInUse = "pk";
        }
        //This if statement is where the axe is grabbed and the animation for pick begins
        if (action == "axe0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            axe.transform.localPosition -= new Vector3(100f, 0f, 0f);
            // The axe runs the pick animation. toolInUse "ax" only changes the strike sound.
            action = "pick1";
            toolInUse = "ax";
        }

        if (action == "pick1") {
            if (RotateToPosition(70f, 10f, RightArm, Point, speed * 2.2f)) {
                action = "pick2";
            }
        }
        if (action == "pick2") {
            if (RotateToPosition(100, 10, Rfarm, PointRight, speed * 5)) {
                action = "pick3";
            }
        }
        if (action == "pick3") {
            // Each downstroke that reaches 320 counts a strike and sends the forearm back to
            // pick2. Strikes two to four call harvestable(false), and the fourth then ends the
            // action and calls harvestable(true).
            if (RotateToPosition(320, 10, Rfarm, PointRight, -speed * 10)) {
                action = "pick2";
                if (moveBlock != null) {
                    if (strikeCount != 0) {
                        moveBlock.harvestable(false);
                    }
                }
                strikeCount++;
                int rn;
                if (axAud != null) {
                    // rn runs 0–399 and its remainder picks the clip, so each array needs at least
                    // one clip.
                    rn = UnityEngine.Random.Range(0, 400);
                    if (toolInUse == "ax") {
                        asc.clip = axAud[rn % axAud.Length];
                    } else if (toolInUse == "pk") {
                        asc.clip = pkAud[rn % pkAud.Length];
                    }
                    asc.Play();
                }
                if (strikeCount > 3) {
                    action = "empty";
                    if (moveBlock != null) {
                        moveBlock.harvestable(true);
                    }
                }
            }
        }

        //This if statement is where the pick is grabbed
        if (action2 == "pick0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            PickL.transform.localPosition -= new Vector3(100f, 0f, 0f);
            action2 = "pick1";
            toolInUse = "pk";
        }
        //This if statement is where the axe is grabbed
        if (action2 == "axe0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            axeL.transform.localPosition -= new Vector3(100f, 0f, 0f);
            action2 = "pick1";
            toolInUse = "ax";
        }

        if (action2 == "pick1") {
            // The left arm mirrors the right, with angles reflected and rates negated.
            if (RotateToPosition(300, 10, LeftArm, Point2, -speed * 2.2f)) {
                action2 = "pick2";
            }
        }
        if (action2 == "pick2") {
            if (RotateToPosition(280, 10, Lfarm, PointLeft, -speed * 5)) {
                action2 = "pick3";
            }
        }
        if (action2 == "pick3") {
            if (RotateToPosition(40, 10, Lfarm, PointLeft, speed * 10)) {
                action2 = "pick2";
                if (moveBlock != null) {
                    if (strikeCount != 0) {
                        moveBlock.harvestable(false);
                    }
                }
                strikeCount++;
                int rn;
                if (axAud != null) {
                    rn = UnityEngine.Random.Range(0, 400);

                    if (toolInUse == "ax") {
                        asc.clip = axAud[rn % axAud.Length];
                    } else if (toolInUse == "pk") {
                        asc.clip = pkAud[rn % pkAud.Length];
                    }
                    asc.Play();
                }
                if (strikeCount > 3) {
                    if (moveBlock != null) {
                        moveBlock.harvestable(true);
                    }
                    action2 = "empty";
                }
            }
        }

        //This block determines the right arm and farm's water action motion/state.
        if (action == "fishLK") { // freshwater fishing
            // fresh reaches ReelLine as the string "true" or "false".
            action = "fish0";
            fresh = "true";
        }
        if (action == "fishOC") { // oceanwater fishing
            action = "fish0";
            fresh = "false";
        }
        if (action == "fish0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            toolInUse = "fs";
            Fishing.transform.localPosition -= new Vector3(100f, 0f, 0f);
            action = "fish1";
        }
        if (action == "fish1") {
            if (RotateToPosition(70, 10, RightArm, Point, speed * 2)) {
                action = "fish2";
            }
        }
        if (action == "fish2") {
            if (RotateToPosition(100, 10, Rfarm, PointRight, speed * 4)) {

                action = "fish3";
                Debug.Log("go fish");
            }
        }
        if (action == "fish3") {
            // On the cast, the line is placed, reset and thrown, the bob is pushed 20 in z and the
            // active bob returns to its placed position. fish4 then waits for outside code to set
            // the next state.
            if (RotateToPosition(345, 10, Rfarm, PointRight, -speed * 8)) {
                line.transform.localPosition = new Vector3(-4.26f, 4f, -0.05f);
                tLine.GetComponent<ThrowLine>().ResetLine();
                tLine.GetComponent<ThrowLine>().ThrowL();
                f1.transform.localPosition = orgr_bob + new Vector3(0, 0, 20);
                b1.transform.localPosition = orgr_act;
                action = "fish4";
            }
        }

        // fishTense, fishReel and fishLoose act once and then leave the arm in fishNone, which no
        // block here handles.
        if (action == "fishTense") {
            tLine.GetComponent<ThrowLine>().TenseLine();
            action = "fishNone";
        }
        if (action == "fishReel") {
            tLine.GetComponent<ThrowLine>().ReelLine(fresh);
            b1.transform.localPosition = orgr_act + new Vector3(0, 0, 20);
            action = "fishNone";
        }
        // Cancel goes through "empty", which restores the rod, line and bobs and clears
        // strikeCount.
        if (action == "fishCancel") {
            action = "empty";
            tLine.GetComponent<ThrowLine>().ResetLine();
            tLine.GetComponent<ThrowLine>().UnBendLine();
            GameObject.Find("orange").GetComponent<blink>().Stop();
        }
        if (action2 == "fishCancel") {
            action2 = "empty";
            tLine1.GetComponent<ThrowLine>().ResetLine();
            tLine1.GetComponent<ThrowLine>().UnBendLine();
            GameObject.Find("orange1").GetComponent<blink>().Stop();
        }
        if (action == "fishLoose") {
            tLine.GetComponent<ThrowLine>().RestartLine();
            action = "fishNone";
        }
        if (action == "fishCaught") {
            action = "fishWait";
        }


        //This block determines the left arm and farm's water action motion/state
        if (action2 == "fishLK") { // freshwater fishing
            action2 = "fish0";
            fresh = "true";
        }
        if (action2 == "fishOC") { // oceanwater fishing
            action2 = "fish0";
            fresh = "false";
        }
        if (action2 == "fish0") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            toolInUse = "fs";
            Fishing2.transform.localPosition -= new Vector3(100f, 0f, 0f);
            action2 = "fish1";
        }

        if (action2 == "fish1") {
            // Left-hand cast angles: arm 290, forearm 220, then 10.
            if (RotateToPosition(290, 10, LeftArm, Point2, -speed * 2)) {
                action2 = "fish2";
            }
        }
        if (action2 == "fish2") {
            if (RotateToPosition(220, 10, Lfarm, PointLeft, -speed * 4)) {

                action2 = "fish3";
                Debug.Log("go fish");
            }
        }
        if (action2 == "fish3") {
            if (RotateToPosition(10, 10, Lfarm, PointLeft, speed * 8)) {
                line2.transform.localPosition = new Vector3(-4f, 3.8f, 0.5f);
                tLine1.GetComponent<ThrowLine>().ResetLine();
                tLine1.GetComponent<ThrowLine>().ThrowL();
                f2.transform.localPosition = orgl_bob + new Vector3(0, 0, -60);
                b2.transform.localPosition = orgl_act;
                action2 = "fish4";
            }
        }

        if (action2 == "fishTense") {
            tLine1.GetComponent<ThrowLine>().TenseLine();
            action2 = "fishNone";
        }
        if (action2 == "fishReel") {
            tLine1.GetComponent<ThrowLine>().ReelLine(fresh);
            Debug.Log("dsfsd " + fresh);
            b2.transform.localPosition = orgl_act + new Vector3(0, 0, -100);
            action2 = "fishNone";
        }

        if (action2 == "fishLoose") {
            tLine1.GetComponent<ThrowLine>().RestartLine();
            action2 = "fishNone";
        }
        if (action2 == "fishCaught") {
            action2 = "fishWait";
        }

        // Harvest swings the arm to 50 and the forearm to 140 and back to 50, then returns the arm
        // to 350, where hvEnergy is spent. It ends in "waiting" directly, so the "empty" reset
        // does not run.
        if (action == "harvest") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            if (RotateToPosition(50, 10, RightArm, Point, speed * 5)) {
                action = "harvest2";
            }
        }
        if (action == "harvest2") {
            if (RotateToPosition(140, 10, Rfarm, PointRight, -speed * 12)) {
                action = "harvest3";
            }
        }
        if (action == "harvest3") {
            if (RotateToPosition(50, 10, Rfarm, PointRight, -speed * 12)) {
                action = "harvest4";
            }
        }
        if (action == "harvest4") {
            if (RotateToPosition(350, 10, RightArm, Point, -speed * 5)) {
                FindObjectOfType<energyLevel>().Spend(hvEnergy);
                action = "waiting";
            }
        }
        if (action2 == "harvest") {
            if (heldWeapon != null) {
                Destroy(heldWeapon);
            }
            if (RotateToPosition(320, 10, LeftArm, Point2, -speed * 5)) {
                action2 = "harvest2";
            }
        }
        if (action2 == "harvest2") {
            if (RotateToPosition(220, 10, Lfarm, PointLeft, speed * 12)) {
                action2 = "harvest3";
            }
        }
        if (action2 == "harvest3") {
            if (RotateToPosition(320, 10, Lfarm, PointLeft, speed * 12)) {
                action2 = "harvest4";
            }
        }
        if (action2 == "harvest4") {
            if (RotateToPosition(10, 10, LeftArm, Point2, speed * 5)) {
                FindObjectOfType<energyLevel>().Spend(hvEnergy);
                action2 = "waiting";
            }
        }
        //This block here is how the players attack or cut trees.
        if (action == "swing") {
            // The weapon appears only once both the arm (350) and forearm (40) are at rest. Until
            // then the action stays "swing" for the next step.
            bool par = false;
            if (RotateToPosition(350, 10, RightArm, Point, -speed * 12)) {
                par = true;
            }
            if (RotateToPosition(40, 10, Rfarm, PointRight, speed * 12) & par == true) {
                if (heldWeapon != null) {
                    Destroy(heldWeapon);
                }
                // The weapon follows the name in the EquipWeapon slot. "wood" reuses the sword
                // prefab's rotation.
                if (weapon.Name == "sword") {
                    heldWeapon = Instantiate(sword, new Vector3(0, 0, 0), sword.transform.rotation);
                }
                if (weapon.Name == "wood") {
                    heldWeapon = Instantiate(wood, new Vector3(0, 0, 0), sword.transform.rotation);
                }
                heldWeapon.transform.parent = Rfarm.transform;
                // The right hand uses rotation (0, 0, 90); the left uses (0, 180, 90) to mirror
                // it.
                heldWeapon.transform.eulerAngles = new Vector3(0, 0, 90);
                heldWeapon.transform.localPosition = swing;
                action = "swing2";
            }
        }
        if (action == "swing2") {
            if (RotateToPosition(140, 10, Rfarm, PointRight, -speed * 12)) {
                action = "swing3";
            }
        }
        if (action == "swing3") {
            if (RotateToPosition(30, 10, Rfarm, PointRight, -speed * 12)) {
                action = "swing4";
            }
        }
        if (action == "swing4") {
            if (RotateToPosition(350, 10, RightArm, Point, -speed * 5)) {
                // A swing ends in "waiting" with the weapon destroyed and hvEnergy spent.
                Destroy(heldWeapon);
                FindObjectOfType<energyLevel>().Spend(hvEnergy);
                action = "waiting";
            }
        }

        if (action2 == "swing") {
            bool par = false;
            if (RotateToPosition(330, 10, Lfarm, PointLeft, -speed * 12)) {
                par = true;
            }
            if (RotateToPosition(10, 10, LeftArm, Point2, speed * 12) & par == true) {
                if (heldWeapon != null) {
                    Destroy(heldWeapon);
                }
                if (heldWeapon == null) {
                    if (weapon.Name == "sword") {
                        heldWeapon = Instantiate(sword, new Vector3(0, 0, 0), sword.transform.rotation);
                    }
                    if (weapon.Name == "wood") {
                        heldWeapon = Instantiate(wood, new Vector3(0, 0, 0), sword.transform.rotation);
                    }
                    heldWeapon.transform.parent = Lfarm.transform;
                    heldWeapon.transform.eulerAngles = new Vector3(0, 180, 90);
                    heldWeapon.transform.localPosition = swingl;
                    action2 = "swing2";
                }
            }
        }
        if (action2 == "swing2") {
            if (RotateToPosition(220, 10, Lfarm, PointLeft, speed * 12)) {
                action2 = "swing3";
            }
        }
        if (action2 == "swing3") {
            if (RotateToPosition(330, 10, Lfarm, PointLeft, speed * 12)) {
                action2 = "swing4";
            }
        }
        if (action2 == "swing4") {
            if (RotateToPosition(10, 10, LeftArm, Point2, speed * 5)) {
                Destroy(heldWeapon);
                FindObjectOfType<energyLevel>().Spend(hvEnergy);
                action2 = "waiting";
            }
        }
    }
    /// <summary>
    /// Rotates limb around pivot on the z axis until its z angle is within tolerance of angle,
    /// returning true once it is. The sign of rate sets the direction, and boost is added to its
    /// magnitude.
    /// </summary>
    private bool RotateToPosition(float angle, float tolerance, GameObject limb, Transform pivot, float rate) {
        bool reached = false;
        if (rate > 0) {
            rate = rate + boost;
        } else {
            rate = rate - boost;
        }
        // The difference does not wrap at 360. Example: a limb at 355 is 345 away from 10 and
        // keeps turning.
        float degree = limb.transform.rotation.eulerAngles.z - angle;
        if (degree < 0) {
            degree = degree * -1;
        }
        if (degree <= tolerance) {
            reached = true;
        } else {
            // Time.deltaTime gives the fixed step inside FixedUpdate. Example: rate 2, boost 0,
            // step 0.02 and arbitSpd 60 turn 2.4 degrees per step. A step above 20 degrees could
            // jump the ±10 window.
            limb.transform.RotateAround(pivot.position, axis, rate * Time.deltaTime * arbitSpd);
        }
        return reached;
    }

    /// <summary>
    /// A plain data holder, not a component.
    /// </summary>
    public class ToolUse {
        public string toolName {
            get; set;
        }
        public AudioClip[] clips {
            get; set;
        }

        public GameObject obj {
            get; set;
        }
    }
}
