/*
 * Drives a player robot in a side-view scene: WASD keys and right-mouse clicks set a heading
 * vector, and Update slides the SceneCont object along it each frame while spinning the wheel and
 * shifting the eyes to match. MouseAngle turns a screen position into that heading and also
 * records shared state (saved click, start position, stop distance, speed factor) that Update
 * reads to decide when to stop. The direct field is 3000 while a heading is active and -1 when
 * idle. Short 3D raycasts from the Body transform detect obstacles and trigger a 25-frame detour,
 * cactus damage, or hits on saplings and eggs. CanHarvest and harvestable start and finish tree,
 * rock and shipwreck harvesting through Robo's action strings, and the FireLaser button attacks
 * with the equipped weapon; Start must run first because it caches the scene objects the other
 * methods use.
 */
using System;
using UnityEngine;

public class MoveBlockScene : MonoBehaviour
{
    /// <summary>
    /// Moved every frame while walking, so all of its children travel with the robot; launch also
    /// lifts it.
    /// </summary>
    public GameObject SceneCont;
    /// <summary>
    /// Its position is the reference point for reach checks and side choice in CanHarvest, and its
    /// RotateWheel Speed is set from the sign of the heading's x.
    /// </summary>
    public GameObject Wheel;
    /// <summary>
    /// action and action2 hold the animation state for the two sides, and "waiting" means that side
    /// is free; action is used for targets at higher x or for clicks on the right half of the
    /// screen, action2 otherwise.
    /// </summary>
    public RotateAround Robo;
    public Transform CameraMove;
    public GameObject EyeR;
    public GameObject EyeL;
    public GameObject Projectile;
    /// <summary>
    /// Object chosen by CanHarvest; harvestable either shakes it or completes the harvest on it.
    /// </summary>
    private GameObject harvstObj;
    /// <summary>
    /// Used to map the cursor into world space and as the direction for the 2D raycasts that ignore
    /// clicks landing on a 2D collider.
    /// </summary>
    private GameObject CamTwo;


    private Vector3 mouseLoc;
    /// <summary>
    /// Wheel position at the most recent MouseAngle call; Update measures the distance travelled
    /// from here.
    /// </summary>
    private Vector3 lastPos;
    private Vector3 eyeROrigin;
    /// <summary>
    /// World point of the last click; it is only refreshed when MouseAngle reads the mouse.
    /// </summary>
    private Vector3 ray;
    private Vector3 eyeLOrigin;
    /// <summary>
    /// Resting local position for the zoom lerp: x and y follow the transform every frame while z
    /// stays as captured in Start.
    /// </summary>
    private Vector3 org;
    /// <summary>
    /// Frames left in an obstacle detour; 0 means no detour is running.
    /// </summary>
    private int redirectMove = 0;
    private int redirectMoven = 0;

    /// <summary>
    /// Receives the 10-point cactus damage.
    /// </summary>
    private shotHit shl;

    /// <summary>
    /// Added to speed for walking and wheel spin; Start fills it from the movement level.
    /// </summary>
    public float boost = 0f;
    private float sensitive = 2f;

    /// <summary>
    /// Current heading from MouseAngle; Update moves along it while direct is 3000.
    /// </summary>
    private Vector3 mouseDirected = new Vector3(0, 0, 0);
    /// <summary>
    /// Last screen position read from the mouse; MouseAngle falls back to it when called with dir
    /// -1.
    /// </summary>
    private Vector2 SvDirect = Vector2.zero;
    private MouseItem mi;
    public float speed = 1f;
    /// <summary>
    /// Local offset applied to each eye axis by EyeLook.
    /// </summary>
    private float eyemove = 0.07f;
    /// <summary>
    /// This class only sets it to 3000 (moving) or -1 (idle).
    /// </summary>
    public int direct = -1;
    /// <summary>
    /// Scale factor from forceVal, overwritten by every MouseAngle call, including the probe calls
    /// made during detours.
    /// </summary>
    private float fSpeed;
    public float fDirect = 0f;
    /// <summary>
    /// Travel distance after which Update clears direct; MouseAngle fixes it at 0.3 for the
    /// numbered directions.
    /// </summary>
    private float lastDist;
    private float moveChange = 0f;
    private int mat;
    /// <summary>
    /// True while zoomed in; it selects the camera offset and the click depth used in MouseAngle.
    /// </summary>
    private bool camPos = false;
    /// <summary>
    /// While true, Update raises SceneCont, hides roboProp and calls Stop every frame.
    /// </summary>
    public bool launch = false;
    /// <summary>
    /// One-second cooldown between cactus damage ticks.
    /// </summary>
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    /// <summary>
    /// Cooldown shared by every weapon and by the warning messages, so a warning also delays the
    /// next shot.
    /// </summary>
    private CustomText.TimeKeeper fireTime = new CustomText.TimeKeeper();
    private ItemSlot weapon;
    /// <summary>
    /// Name of the weapon last fired; a mismatch means the weapon changed, so Robo.RemoveW runs
    /// once per change.
    /// </summary>
    private string weaponType = "empty";
    private ItemLibrary library;
    /// <summary>
    /// Update's movement block runs only while this is false.
    /// </summary>
    private bool noMovement = false;
    /// <summary>
    /// Set by Stop; while true the movement block in Update is skipped, and nothing in this class
    /// sets it back.
    /// </summary>
    private bool stopMove = false;
    private bool goingto = false;
    private InventorySquares inv;
    /// <summary>
    /// Detour side: true steps left (direction 4), false steps right (direction 2), chosen from
    /// which side of Body the obstacle lies on.
    /// </summary>
    private bool left = false;
    /// <summary>
    /// Marks a vertical detour, chosen because the heading was nearly horizontal; it keeps the
    /// detour from being switched to the right.
    /// </summary>
    private bool upDown = false;
    /// <summary>
    /// True when the move came from SendDirectHarvest; the first obstacle contact then ends the
    /// move instead of starting a detour loop.
    /// </summary>
    private bool harvestD = false;
    /// <summary>
    /// Origin of all obstacle raycasts.
    /// </summary>
    private Transform bdy;
    void Start()
    {
        // Rest positions are saved so that EyeLook always sets eyes to rest plus an offset, and
        // offsets never add up across frames.
        eyeROrigin = EyeR.transform.localPosition;
        eyeLOrigin = EyeL.transform.localPosition;
        org = this.transform.localPosition;
        weapon = GameObject.Find("EquipWeapon").GetComponent<ItemSlot>();
        tmk.Start(1f);
        fireTime.Start(0.1f);
        mi = GameObject.FindObjectOfType<MouseItem>();
        CamTwo = GameObject.Find("Camera");
        shl = GameObject.FindObjectOfType<shotHit>();
        inv = GameObject.FindObjectOfType<InventorySquares>();
        bdy = GameObject.Find("Body").transform;
        library = GameObject.FindObjectOfType<ItemLibrary>();
        // The level is cast to float before dividing, so a level of 5 gives a boost of 0.5 rather
        // than 0.
        boost = (float)GameObject.FindObjectOfType<Consume>().GetLevel("movement") / 10;
    }
    /// <summary>
    /// With harvest false it shakes the stored target: a coconut drop if the target has one, and a
    /// one-in-five chance to drop both leaf layers. With harvest true it completes the harvest and
    /// forgets the target.
    /// </summary>
    public void harvestable(bool harvest)
    {
        if (harvstObj != null && harvest == false)
        {
            // GetComponents returns an empty array rather than null when none exist, so the Length
            // test is what actually filters.
            fallingLeaves[] fl = harvstObj.GetComponents<fallingLeaves>();
            CoconutDrop cd = harvstObj.GetComponent<CoconutDrop>();
            if (cd != null)
            {
                cd.TriggerDrop();
            }
            if (fl != null)
            {
                if (fl.Length == 2)
                {
                    // Range(0, 20) on ints yields 0 to 19, and 0, 5, 10 and 15 pass, giving 4
                    // chances in 20.
                    if (UnityEngine.Random.Range(0, 20) % 5 == 0)
                    {
                        fl[0].TriggerDrop(false);
                        fl[1].TriggerDrop(false);
                    }
                }
            }
        }
        // This path dereferences harvstObj, so CanHarvest must have stored a target first.
        if (harvest)
        {
            harvstObj.GetComponent<HarvestableItem>().Harvest();
            harvstObj = null;
        }
    }
    /// <summary>
    /// Returns true and starts the axe or pick animation when the target is in reach. Reach is the
    /// item's diameter if SetHarvest is on, 3 units otherwise, 5 units for an object named
    /// shipwreck, and finally 2 units for a target up to 5 units above the wheel while both sides
    /// are waiting.
    /// </summary>
    public bool CanHarvest(Vector3 position, string name, GameObject hv)
    {
        // Fails outright if the tool for this kind cannot be equipped or a harvest is already
        // running.
        if (GameObject.FindObjectOfType<equipInfo>().CanEquip(name) && mi.harvesting == false)
        {
            HarvestableItem hvi = hv.GetComponentInChildren<HarvestableItem>();
            if (hvi != null)
            {
                if (hvi.SetHarvest)
                {
                    if (Vector3.Distance(Wheel.transform.position, position) < hvi.diameter)
                    {
                        // Only "tree" and "rock" start an animation here; any other name falls
                        // through to the later checks.
                        if (name == "tree")
                        {
                            // A target at higher x than the wheel uses the action side, anything
                            // else uses action2.
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "axe0";
                            }
                            else
                            {
                                Robo.action2 = "axe0";
                            }
                            // While harvesting is set, further CanHarvest calls fail, weapons do
                            // not fire, and Update stops obstacle-checked walking.
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                        else if (name == "rock")
                        {
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "pick0";
                            }
                            else
                            {
                                Robo.action2 = "pick0";
                            }
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                    }
                }
                else
                {
                    // Without SetHarvest the reach is a fixed 3 units.
                    if (Vector3.Distance(Wheel.transform.position, position) < 3f)
                    {
                        if (name == "tree")
                        {
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "axe0";
                            }
                            else
                            {
                                Robo.action2 = "axe0";
                            }
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                        else if (name == "rock")
                        {
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "pick0";
                            }
                            else
                            {
                                Robo.action2 = "pick0";
                            }
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                    }
                }
            }
            // This tests the GameObject's own name, not the name argument, and is reached even
            // when a HarvestableItem exists but was out of reach.
            if (hv.name == "shipwreck")
            {
                if (Vector3.Distance(Wheel.transform.position, position) < 5f)
                {
                    Debug.Log(hv.name);
                    if (Wheel.transform.position.x < position.x)
                    {
                        Robo.action = "axe0";
                    }
                    else
                    {
                        Robo.action2 = "axe0";
                    }
                    mi.harvesting = true;
                    harvstObj = hv;
                    return true;
                }
            }
            // A last chance for targets just out of the earlier reach: with diameter 1.5 and
            // distance 1.8 the first test fails, but this one succeeds if both sides are waiting
            // and the target is 0 to 5 units above the wheel.
            if (Vector3.Distance(Wheel.transform.position, position) < 2f)
            {
                if (Robo.action == "waiting" && Robo.action2 == "waiting")
                {
                    if ((position.y - Wheel.transform.position.y) < 5f && (position.y - Wheel.transform.position.y) > 0f)
                    {
                        if (name == "tree")
                        {
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "axe0";
                            }
                            else
                            {
                                Robo.action2 = "axe0";
                            }
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                        else if (name == "rock")
                        {
                            if (Wheel.transform.position.x < position.x)
                            {
                                Robo.action = "pick0";
                            }
                            else
                            {
                                Robo.action2 = "pick0";
                            }
                            mi.harvesting = true;
                            harvstObj = hv;
                            return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// Codes match FollowEye's return values: 0 right, 1 left, 2 bottom right, 3 top right, 4 top
    /// left, 5 bottom left; any other value, including -1, recentres both eyes.
    /// </summary>
    public void EyeLook(int d)
    {
        if (d == 0)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(eyemove, 0f, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(eyemove, 0f, 0f);
        }
        else if (d == 1)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(-eyemove, 0f, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(-eyemove, 0f, 0f);
        }
        else if (d == 2)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(eyemove, -eyemove, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(eyemove, -eyemove, 0f);
        }
        else if (d == 3)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(eyemove, eyemove, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(eyemove, eyemove, 0f);
        }
        else if (d == 4)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(-eyemove, eyemove, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(-eyemove, eyemove, 0f);
        }
        else if (d == 5)
        {
            EyeL.transform.localPosition = eyeLOrigin + new Vector3(-eyemove, -eyemove, 0f);
            EyeR.transform.localPosition = eyeROrigin + new Vector3(-eyemove, -eyemove, 0f);
        }
        else
        {
            EyeL.transform.localPosition = eyeLOrigin;
            EyeR.transform.localPosition = eyeROrigin;
        }

    }
    /// <summary>
    /// Inactive mouse: -1;
    /// Right: 0;
    /// Left: 1;
    /// BottomRight: 2;
    /// TopRight: 3;
    /// TopLeft: 4;
    /// BottomLeft: 5;
    /// </summary>
    public int FollowEye()
    {
        // The screen is split into bands a sixth of its height above and below the centre. With a
        // 1080-pixel screen y1 is 180, so a cursor 200 pixels above and 50 to the right of centre
        // gives 3, while one 100 above gives 0.
        int r = 0;

        Vector2 mousePos = Input.mousePosition; //Location of mouse
;
        // Integer division, so an odd width such as 1921 puts the centre at 960.
        Vector2 objPosition = new Vector2(Screen.width / 2, Screen.height / 2);
        float y1 = Screen.height / 6f;
        float distH = mousePos.x - objPosition.x;
        float distV = mousePos.y - objPosition.y;
        if (mi.IsMouseActive() == false)
        {
            r = -1;
        }
        else if (distV > y1 && distV > 0)
        {
            if (distH > 0)
            {
                r = 3;
            }
            if (distH < 0)
            {
                r = 4;
            }
        }
        else if ((distV * -1) < y1)
        {
            // When distH is exactly 0 neither test matches and r stays 0, so a cursor on the
            // vertical centre line counts as right, top right...
            if (distH > 0)
            {
                r = 0;
            }
            if (distH < 0)
            {
                r = 1;
            }
        }
        else
        {

            if (distH > 0)
            {
                r = 2;
            }
            if (distH < 0)
            {
                r = 5;
            }
        }
        return r;
    }
    public Vector3 MouseAngle(bool useClick = true, int dir = -10)
    {
        // The z component is scaled by y at the end, so upward headings gain depth and downward
        // ones lose it.
        Vector3 move = new Vector3(0f, 0f, 0.36385f);
        float angle = 0f;
        Vector2 pos = Vector2.zero;
        // Numbered directions are 100-pixel offsets from the screen centre: 0 up, 1 up-right, 2
        // right, 3 up-left, 4 left, 5 down-left, 6 down, 7 down-right.
        if (dir == 0)
        {
            pos = new Vector2(0, 100f);
        }
        else if (dir == 1)
        {
            pos = new Vector2(100f, 100f);
        }
        else if (dir == 2)
        {
            pos = new Vector2(100f, 0f);
        }
        else if (dir == 3)
        {
            pos = new Vector2(-100f, 100f);
        }
        else if (dir == 4)
        {
            pos = new Vector2(-100f, 0f);
        }
        else if (dir == 5)
        {
            pos = new Vector2(-100f, -100f);
        }
        else if (dir == 6)
        {
            pos = new Vector2(0f, -100f);
        }
        else if (dir == 7)
        {
            pos = new Vector2(100f, -100f);
        }
        // With useClick the numbered direction is ignored and the live mouse position is used
        // instead.
        if (useClick)
        {
            pos = Input.mousePosition; //Location of mouse
        }
        else
        {
            pos = new Vector2(pos.x + (Screen.width / 2f), pos.y + (Screen.height / 2f));
        }
        // Only real mouse reads are saved, so SvDirect always holds the last cursor position and
        // never a fixed offset.
        if (useClick)
            SvDirect = pos;
        // Replays the saved cursor position; Update uses this to resume the original heading after
        // a detour.
        if (dir == -1)
        {
            pos = SvDirect; //Location of mouse
        }
        Vector2 objPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);/* Center of screen is used as the object's position. */
        Vector2 direction = pos - objPosition; //Finding the line between the mouse and the object. The center of the object is the origin of the line.
        float dist = 5.5f;
        // The starting 5.5 is always replaced: 3.5 when zoomed in, 7.2 otherwise.
        if (camPos)
            dist = 3.5f;
        else
            dist = 7.2f;
        // For non-click calls ray keeps the last click's world point, so a dir -1 call measures
        // the stop distance to that old target.
        if (useClick)
        {
            ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(pos.x, pos.y, dist)); //Test for current location using Ray variable
        }
        // Every call resets the travel start, so a MouseAngle call from the firing or detour code
        // also restarts the stop-distance measurement.
        lastPos = GameObject.Find("Wheel").transform.position;
        ray.z = lastPos.z;
        lastDist = Vector3.Distance(lastPos, ray);
        // Any numbered direction stops after 0.3 units of travel; held keys re-aim every frame, so
        // the robot glides 0.3 units after release.
        if (dir >= 0)
        {
            lastDist = 0.3f;
        }
        // Atan2 with x first gives the angle from straight up, positive to the right; the next
        // step turns it into 0 to 360 counter-clockwise: up 0, left 90, down 180, right 270.
        angle = Mathf.Atan2(direction.x, direction.y); //Finds Atan2(direction.x, direction.y) to get the angle to turn the object
        float realangle = angle * Mathf.Rad2Deg;
        if (realangle > 0)
        {
            angle = 360f - realangle;
        }
        else
        {
            angle = realangle * -1f;
        }
        float x = 0f;
        float y = 0f;
        // Each quarter blends linearly between its two axes rather than using sine and cosine, so
        // |x| + |y| is always 1.
        if (angle >= 0f && angle <= 90f)
        {
            if (angle == 90f)
            {
                x = -1f;
                y = 0f;
            }
            else if (angle == 0f)
            {
                x = 0;
                y = 1f;
            }
            else
            {
                // At 45 degrees (up-left) x becomes -0.5 and y 0.5.
                x = 1 - ((90f - angle) / 90f);
                x *= -1;
                y = (90f - angle) / 90f;
            }
        }
        else if (angle > 90f && angle < 180f)
        {
            x = (180f - angle) / 90f;
            x *= -1;
            y = 1 - ((180f - angle) / 90f);
            y *= -1;
        }
        else if (angle == 180f)
        {
            x = 0f;
            y = -1f;
        }
        else if (angle > 180f && angle < 270f)
        {
            x = 1 - ((270 - angle) / 90f);
            y = (270f - angle) / 90f;
            y *= -1;
        }
        else if (angle == 270f)
        {
            x = 1f;
            y = 0f;
        }
        else if (angle > 270f)
        {
            x = (360f - angle) / 90f;
            y = 1 - ((360f - angle) / 90f);
        }
        // For (-0.5, 0.5) the length is about 0.707 and fSpeed about 1.414, so the x-y part of the
        // move times fSpeed has unit length in every direction.
        fSpeed = forceVal(x, y);
        move.x = x;
        move.y = y;
        move.z *= y;
        return move;
    }
    /// <summary>
    /// Returns one over the length of (x, y); the headings from MouseAngle are never zero, so the
    /// result stays between 1 and about 1.414.
    /// </summary>
    public float forceVal(float x, float y)
    {
        return 1f / (Vector2.Distance(new Vector2(0, 0), new Vector2(x, y)));
    }
    /// <summary>
    /// Starts a click-to-move heading from the mouse, but only when no item is held. Clicks that
    /// land on a 2D collider are ignored, and a move cancels any running harvest.
    /// </summary>
    public void SendDirect()
    {
        Vector2 pos = Input.mousePosition;

        Vector3 p = Vector3.zero;


        // Cleared first so a normal move never inherits the stop-on-contact rule of a harvest
        // approach.
        harvestD = false;
        if (mi.ItemName == "empty" || mi.hold == false)
        {
            if (CamTwo != null)
            {
                p = CamTwo.GetComponent<Camera>().ScreenToWorldPoint(pos);

            }
            // The point is pushed to z -40 and cast forward 20 units; any 2D collider along that
            // line swallows the click.
            p.z = -40f;
            RaycastHit2D h = Physics2D.Raycast(p, CamTwo.transform.forward, 20f);
            if (!h)
            {
                // The default MouseAngle reads the mouse, which also stores this click in SvDirect
                // and ray.
                mouseDirected = MouseAngle();
                if (mi.harvesting)
                {
                    Cancel();
                }
                direct = 3000;
            }
        }
    }
    /// <summary>
    /// Like SendDirect but for walking to a harvest target. moveto only decides the 2D collider
    /// check; the heading still comes from the current mouse position through MouseAngle.
    /// </summary>
    public void SendDirectHarvest(Vector3 moveto)
    {
        if (!mi.CheckForUI())
        {

            Vector3 p = Vector3.zero;
            // Makes Update end this move at the first obstacle contact.
            harvestD = true;
            p = moveto;

            p.z = -40f;
            RaycastHit2D h = Physics2D.Raycast(p, CamTwo.transform.forward, 20f);
            if (!h)
            {

                mouseDirected = MouseAngle();
                if (mi.harvesting)
                {
                    Cancel();
                }
                direct = 3000;
            }
        }
    }
    /// <summary>
    /// Besides idling the robot, this blocks the movement block in Update from then on.
    /// </summary>
    public void Stop()
    {

        stopMove = true;
        direct = -1;
    }

    /// <summary>
    /// Per-frame order: keyboard heading, zoom, right-click move, weapon swap and fire, then the
    /// walk or detour step, then idle and launch handling. A heading set early in the frame is
    /// moved along in the same frame.
    /// </summary>
    void Update()
    {
        // W takes priority over S, and A or D combine with either into a diagonal.
        if (Input.GetButton("W"))
        {
            if (Input.GetButton("A"))
            {
                mouseDirected = MouseAngle(false, 3);
                direct = 3000;
            }
            else if (Input.GetButton("D"))
            {
                mouseDirected = MouseAngle(false, 1);
                direct = 3000;
            }
            else
            {
                mouseDirected = MouseAngle(false, 0);
                direct = 3000;
            }
        }
        else if (Input.GetButton("S"))
        {
            if (Input.GetButton("A"))
            {
                mouseDirected = MouseAngle(false, 5);
                direct = 3000;
            }
            else if (Input.GetButton("D"))
            {
                mouseDirected = MouseAngle(false, 7);
                direct = 3000;
            }
            else
            {
                mouseDirected = MouseAngle(false, 6);
                direct = 3000;
            }
        }
        else if (Input.GetButton("A"))
        {
            mouseDirected = MouseAngle(false, 4);
            direct = 3000;
        }
        else if (Input.GetButton("D"))
        {
            mouseDirected = MouseAngle(false, 2);
            direct = 3000;
        }
        // Keeps the zoom base under the robot's current x and y so only depth is lerped.
        org = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, org.z);
        float scroll = Input.GetAxis("Mouse ScrollWheel");


        // The stray semicolons are empty statements and change nothing.
        bool zoomUp = scroll > 0.0f || Input.GetButton("Zoom In");
        ;
        bool zoomDown = scroll < 0.0f || Input.GetButton("Zoom Out");
        ;

        if (zoomUp)
        {
            Vector2 pos = Input.mousePosition;

            Vector3 p = CamTwo.GetComponent<Camera>().ScreenToWorldPoint(pos);
            p.z = -40f;
            // Zoom is ignored while the cursor is over a 2D collider, using a shorter 10-unit
            // cast.
            RaycastHit2D h = Physics2D.Raycast(p, CamTwo.transform.forward, 10f);
            if (!h)
            {
                camPos = true;
            }
        }
        else if (zoomDown)
        {
            Vector2 pos = Input.mousePosition;

            Vector3 p = CamTwo.GetComponent<Camera>().ScreenToWorldPoint(pos);
            p.z = -40f;
            RaycastHit2D h = Physics2D.Raycast(p, CamTwo.transform.forward, 10f);
            if (!h)
            {
                camPos = false;
            }
        }

        if (camPos)
        {
            // Moves 5% of the remaining gap each frame: with a 3.5 gap the first frame moves
            // 0.175.
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, (org + new Vector3(0f, 0f, 3.5f)), 0.05f);
        }
        else
        {
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, org, 0.05f);
        }


        // Held right button re-aims every frame, so the robot follows a dragged cursor.
        if (Input.GetMouseButton(1))
        {
            SendDirect();
        }

        if (Input.GetButtonDown("SwapWeapon"))
        {
            // Both values are copied before the first SetItemInfo so the second slot's data is not
            // lost when it is overwritten.
            ItemSlot second = GameObject.Find("SecondWeapon").GetComponent<ItemSlot>();
            int secondQuantity = second.quantity;
            string secondName = second.Name;
            second.SetItemInfo(weapon.Name, weapon.quantity, true);
            weapon.SetItemInfo(secondName, secondQuantity, true);
        }

        // Firing needs a weapon slot, no running harvest, a non-empty weapon, the wpCheck box
        // ticked and a cursor not over a 2D collider.
        if (Input.GetButton("FireLaser"))
        {
            if (weapon != null)
            {
                if (mi.harvesting == false)
                {
                    if (weapon.Name != "empty")
                    {
                        if (GameObject.Find("wpCheck").GetComponent<CheckBox>().Checked == true)
                        {
                            Vector2 pos = Input.mousePosition;
                            Vector3 p = Vector3.zero;
                            if (CamTwo != null)
                            {
                                p = CamTwo.GetComponent<Camera>().ScreenToWorldPoint(pos);

                            }
                            p.z = -40f;
                            RaycastHit2D h = Physics2D.Raycast(p, CamTwo.transform.forward, 20f);
                            if (!h)
                            {
                                if (weaponType != weapon.Name)
                                {
                                    Robo.RemoveW();
                                }
                                weaponType = weapon.Name;
                                if (weapon.Name == "sword")
                                {
                                    // The screen half of the cursor picks the side: the right half
                                    // uses action, the left uses action2, and only when that side
                                    // is waiting.
                                    if (pos.x > (Screen.width / 2f))
                                    {
                                        if (Robo.action == "waiting")
                                        {

                                            Robo.action = "swing";
                                        }
                                    }
                                    else
                                    {
                                        if (Robo.action2 == "waiting")
                                        {
                                            Robo.action2 = "swing";
                                        }
                                    }

                                }
                                else if (weapon.Name == "pistol")
                                {
                                    // The cooldown restarts even when the chosen side was busy and
                                    // nothing was fired.
                                    if (fireTime.CheckStatus())
                                    {
                                        p = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(pos.x, pos.y, Robo.transform.position.z));
                                        if (pos.x > (Screen.width / 2f))
                                        {
                                            if (Robo.action == "waiting")
                                            {
                                                Robo.CreatePistol(true, p);
                                            }
                                        }
                                        else
                                        {
                                            if (Robo.action2 == "waiting")
                                            {
                                                Robo.CreatePistol(false, p);
                                            }
                                        }
                                        fireTime.Start(0.9f);
                                    }
                                }
                                else if (weapon.Name == "wood")
                                {
                                    if (pos.x > (Screen.width / 2f))
                                    {
                                        if (Robo.action == "waiting")
                                        {

                                            Robo.action = "swing";
                                        }
                                    }
                                    else
                                    {
                                        if (Robo.action2 == "waiting")
                                        {
                                            Robo.action2 = "swing";
                                        }
                                    }

                                }
                                else if (weapon.Name.Contains("staff"))
                                {
                                    if (fireTime.CheckStatus())
                                    {
                                        GameObject mainCamera = GameObject.Find("Main Camera");
                                        RaycastHit hit;
                                        Vector2 clickPosition = Input.mousePosition;

                                        Ray rayCam = mainCamera.GetComponent<Camera>().ScreenPointToRay(clickPosition);
                                        Vector3 pos3 = new Vector3();
                                        // If the 3D ray hits nothing within 100 units, the staff
                                        // target stays at the world origin.
                                        if (Physics.Raycast(rayCam, out hit, 100.0f))
                                        {
                                            pos3 = hit.point;
                                        }
                                        if (pos.x > (Screen.width / 2f))
                                        {
                                            if (Robo.action == "waiting")
                                            {
                                                Robo.SetStaff(weapon.Name, true, pos3);
                                            }
                                        }
                                        else
                                        {
                                            if (Robo.action2 == "waiting")
                                            {
                                                Robo.SetStaff(weapon.Name, false, pos3);
                                            }
                                        }
                                        // dragonstaff fires about twice as often as other staffs.
                                        if (weapon.Name == "dragonstaff")
                                        {
                                            fireTime.Start(0.22f);
                                        }
                                        else
                                        {
                                            fireTime.Start(0.44f);
                                        }

                                    }
                                }
                                else
                                {
                                    if (fireTime.CheckStatus())
                                    {
                                        if (CamTwo != null)
                                        {
                                            p = CamTwo.GetComponent<Camera>().ScreenToWorldPoint(pos);

                                        }

                                        // Any other weapon name is treated as a thrown item looked
                                        // up by name, which consumes one of the stack per shot.
                                        GameItem gi = library.GetItemByName(weapon.Name);
                                        GameObject o = UnityEngine.Object.Instantiate(Projectile, Robo.transform.position + new Vector3(0f, 0f, 0.2f), Projectile.transform.rotation);
                                        // This MouseAngle call also resets lastPos, lastDist and
                                        // fSpeed, which affects when an ongoing walk stops.
                                        o.GetComponent<shotArrow>().trg = MouseAngle();
                                        o.GetComponent<shotArrow>().shot = true;
                                        o.GetComponent<shotArrow>().aim = true;
                                        o.GetComponent<shotArrow>().Damage = inv.GetDamage(weapon.Name);
                                        // MagneticImage is preferred for the projectile's sprite
                                        // when set, else the inventory image is used.
                                        if (gi.MagneticImage == null)
                                        {
                                            o.GetComponent<SpriteRenderer>().sprite = gi.InventoryImage;

                                        }
                                        else
                                        {
                                            o.GetComponent<SpriteRenderer>().sprite = gi.MagneticImage;
                                        }
                                        weapon.RemoveQuantity(1);
                                        fireTime.Start(0.44f);

                                    }
                                }
                            }
                        }
                        else
                        {
                            // Warnings reuse fireTime so they repeat at most every 0.6 seconds
                            // while the button is held.
                            if (fireTime.CheckStatus())
                            {
                                notifyMessage nt = GameObject.FindObjectOfType<notifyMessage>();
                                nt.CreateMessage("Enable weapon to use! ");
                                fireTime.Start(0.6f);
                            }
                        }

                    }
                    else
                    {
                        if (fireTime.CheckStatus())
                        {
                            notifyMessage nt = GameObject.FindObjectOfType<notifyMessage>();
                            nt.CreateMessage("No equiped weapon! ");
                            fireTime.Start(0.6f);
                        }
                    }
                }
            }
        }
        // 1000 means no override direction was chosen; OverrideMove returns 0 to 7, or -1 when
        // every direction is blocked.
        int freeDirection = 1000;
        if (direct != -1 && noMovement == false && !stopMove)
        {
            // The whCheck box must be ticked for any walking or detouring to happen.
            if (GameObject.Find("whCheck").GetComponent<CheckBox>().Checked == true)
            {
                // Obstacle checks only run for an active heading, outside a harvest and outside a
                // detour.
                if (direct == 3000 && mi.harvesting == false && redirectMove == 0)
                {
                    RaycastHit hit;
                    // The probe reaches only 0.07 units along the full heading, including its z
                    // part.
                    if (Physics.Raycast(bdy.position, mouseDirected, out hit, 0.07f))
                    {
                        // Saplings never start a detour, while a dragon egg clears the count set
                        // just before, so it does not start one either.
                        if (hit.transform.tag != "sapling")
                        {
                            redirectMove = 25;

                        }
                        if (hit.transform.tag == "dragonegg")
                        {
                            redirectMove = 0;
                        }
                        // An obstacle at lower x than the body gives left false, sending the
                        // detour to the right, away from the obstacle.
                        if (bdy.position.x > hit.transform.position.x)
                        {
                            left = false;
                        }
                        else
                        {
                            left = true;
                        }

                        // Cactus contact deals 10 damage at most once per second and also starts a
                        // detour.
                        if (hit.transform.tag == "cactus")
                        {
                            if (tmk.CheckStatus())
                            {
                                shl.DealDamage(10);
                                tmk.Start(1f);
                            }
                        }
                        else if (hit.transform.tag == "sapling")
                        {
                            saplingTree st = hit.transform.gameObject.GetComponentInChildren<saplingTree>();
                            if (st != null)
                            {
                                st.Hit();
                            }
                            else
                            {
                                GroundPlant gp = hit.transform.gameObject.GetComponent<GroundPlant>();
                                if (gp != null)
                                {
                                    gp.Hit();
                                }
                            }
                        }
                        else if (hit.transform.tag == "dragonegg")
                        {
                            CrackEgg ce = hit.transform.gameObject.GetComponentInChildren<CrackEgg>();
                            if (ce != null)
                            {
                                ce.Crack();
                            }

                        }
                        else if (hit.transform.tag == "player")
                        {
                            SceneCont.transform.position = SceneCont.transform.position + mouseDirected * Time.deltaTime * 0.6f * ((speed + boost) * fSpeed);
                            if (mouseDirected.x > 0.1f)
                            {
                                Wheel.GetComponent<RotateWheel>().Speed = -2f * (speed + boost);
                            }
                            else if (mouseDirected.x < -0.1f)
                            {
                                Wheel.GetComponent<RotateWheel>().Speed = 2f * (speed + boost);
                            }
                            else
                            {
                                Wheel.GetComponent<RotateWheel>().Speed = 2f * (speed + boost);
                            }
                            EyeLook(FollowEye());
                        }
                        // A harvest approach ends at the first contact instead of detouring around
                        // the target.
                        if(harvestD)
                        {
                            direct = -1;
                            harvestD = false;
                        }
                    }
                    else
                    {
                        // With speed 1, boost 0.5, a diagonal fSpeed of 1.414 and 0.02 s frames,
                        // each axis moves about 0.5 × 0.02 × 0.6 × 1.5 × 1.414 ≈ 0.0127 units.
                        SceneCont.transform.position = SceneCont.transform.position + mouseDirected * Time.deltaTime * 0.6f * ((speed + boost) * fSpeed);
                        if (mouseDirected.x > 0.1f)
                        {
                            // Moving toward higher x spins the wheel negative; left and
                            // near-vertical headings both spin it positive.
                            Wheel.GetComponent<RotateWheel>().Speed = -2f * (speed + boost);
                        }
                        else if (mouseDirected.x < -0.1f)
                        {
                            Wheel.GetComponent<RotateWheel>().Speed = 2f * (speed + boost);
                        }
                        else
                        {
                            Wheel.GetComponent<RotateWheel>().Speed = 2f * (speed + boost);
                        }
                        EyeLook(FollowEye());
                        float currentDist = Vector3.Distance(GameObject.Find("Wheel").transform.position, lastPos);
                        // The walk ends once the wheel is further from its start than lastDist,
                        // such as the click distance or 0.3 for keys.
                        if (currentDist > lastDist && redirectMove == 0)
                        {
                            direct = -1;
                        }
                    }
                }
                else
                {
                    // Reached while harvesting or during a detour; in a detour the block below
                    // sets the wheel speed again this same frame.
                    Wheel.GetComponent<RotateWheel>().Speed = 0f;
                    EyeLook(FollowEye());
                }
                // Each detour frame steps sideways, or vertically for near-horizontal headings,
                // and falls back to the first free of the eight directions when both tried sides
                // are blocked.
                if (redirectMove > 0)
                {
                    Vector3 detour = Vector3.zero;
                    if (left == true)
                    {
                        detour = MouseAngle(false, 4);
                    }
                    else
                    {
                        detour = MouseAngle(false, 2);
                    }
                    // A heading with |y| under 0.1 is nearly horizontal, so a sideways detour
                    // would run into the obstacle; the detour goes down or up instead.
                    float yCheck = mouseDirected.y;
                    if (yCheck < 0f)
                        yCheck = -yCheck;
                    if (yCheck < 0.1f)
                    {
                        if (mouseDirected.y < 0f)
                        {
                            detour = MouseAngle(false, 6);
                        }
                        else
                        {
                            detour = MouseAngle(false, 0);
                        }
                        upDown = true;
                    }
                    redirectMove--;
                    // These checks use 0.2 units, longer than the 0.07 contact probe, so the
                    // detour looks ahead.
                    if (!Physics.Raycast(bdy.position, detour, 0.2f) && left == true)
                    {
                        left = true;
                    }
                    else
                    {
                        // A vertical detour is kept here; otherwise the right side is tried.
                        if (upDown == false)
                        {
                            detour = MouseAngle(false, 2);
                        }


                        if (!Physics.Raycast(bdy.position, detour, 0.2f))
                        {
                            left = false;
                        }
                        else
                        {
                            if (direct == 3000)
                            {
                                // OverrideMove calls MouseAngle eight times at most, changing
                                // lastPos, lastDist and fSpeed as it goes.
                                freeDirection = OverrideMove();
                            }
                        }
                    }
                    if (freeDirection != 1000)
                    {
                        if (freeDirection != -1)
                        {
                            detour = MouseAngle(false, freeDirection);
                        }
                        else
                        {
                            // With every direction blocked the detour pushes straight up.
                            detour = MouseAngle(false, 0);
                        }
                    }
                    // The speed factor here is whatever the last MouseAngle call in this frame
                    // left in fSpeed.
                    SceneCont.transform.position = SceneCont.transform.position + detour * Time.deltaTime * 0.6f * ((speed + boost) * fSpeed);
                    if (detour.x > 0.0f)
                    {
                        Wheel.GetComponent<RotateWheel>().Speed = -2f * (speed + boost);
                        EyeLook(0);
                    }
                    else
                    {
                        Wheel.GetComponent<RotateWheel>().Speed = 2f * (speed + boost);
                        EyeLook(1);
                    }
                    if (redirectMove == 0)
                    {
                        // dir -1 re-aims at the last clicked screen position with a fresh start
                        // point; this happens even when the detour began during keyboard movement.
                        mouseDirected = MouseAngle(false, -1);
                        upDown = false;
                        direct = 3000;
                    }
                }
            }
        }
        // Idle handling also runs on the frame a walk ends, so the wheel stops at once.
        if (direct == -1)
        {
            Wheel.GetComponent<RotateWheel>().Speed = 0f;
            EyeLook(FollowEye());
            goingto = false;

        }
        if (launch == true)
        {
            SceneCont.transform.position += new Vector3(0f, 0.1f, 0f);
            // roboProp is parked far away rather than disabled.
            SceneCont.transform.Find("roboProp").gameObject.transform.position = new Vector3(1000f, 1000f, 1000f);
            Stop();
        }
    }
    /// <summary>
    /// Probes the eight numbered directions in order, up first, and returns the first one with no
    /// 3D hit within 0.07 units of Body, or -1 if all are blocked.
    /// </summary>
    public int OverrideMove()
    {
        int ret = -1;
        for (int i = 0; i < 8; i++)
        {
            RaycastHit hit;
            if (!Physics.Raycast(GameObject.Find("Body").transform.position, MouseAngle(false, i), out hit, 0.07f))
            {
                ret = i;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Only acts if either side is busy; it then sets both to "fishCancel" and removes a fishing
    /// object if one is found.
    /// </summary>
    public void Cancel()
    {
        if (Robo.action != "waiting" || Robo.action2 != "waiting")
        {
            Robo.action = "fishCancel";
            Robo.action2 = "fishCancel";
            fishRotate fishing = GameObject.FindObjectOfType<fishRotate>();

            if (fishing != null)
            {
                Destroy(fishing.gameObject);
            }
        }
    }
}
