/*
 * Handles the player's clicks on water and runs the fishing states of roboProp's two arms. A left
 * click on water, ocean or pond first checks for water beside the robot on the right and then on
 * the left, which picks the arm and the water type. Depending on the hook and reeling flags, the
 * click then casts, withdraws, or starts reeling a hooked fish. Timer tmk rolls for bites: a bite
 * sets "fishTense" and flashes that arm's indicator, and a bite not answered by the next tick
 * becomes "fishLoose". A right click cancels everything.
 */
using UnityEngine;
using static CustomText;
using System.Linq;

public class fishWater : MonoBehaviour
{
    RotateAround robot;
    string armAction = "";
    MouseItem mi;
    equipInfo ei;
    Consume cnsm;
    bool right = true;
    bool trgr = false;

    TimeKeeper tmk = new TimeKeeper();
    bool hook = false;
    bool reeling = false;
    bool thisone = false;
    // Start is called before the first frame update
    void Start()
    {
        robot = GameObject.Find("roboProp").GetComponent<RotateAround>();
        mi = FindObjectOfType<MouseItem>();
        ei = FindObjectOfType<equipInfo>();
        cnsm = FindObjectOfType<Consume>();
    }

    // Update is called once per frame
    void Update()
    {
		if (mi == null)
		{
			mi = FindObjectOfType<MouseItem>();
		}
		if (ei == null)
		{
			ei = FindObjectOfType<equipInfo>();
		}
        if(robot == null)
        {
            robot = GameObject.Find("roboProp").GetComponent<RotateAround>();
        }
        // right stays as set by the last accepted click, so armAction follows the arm that is
        // fishing.
        if (right)
        {
            armAction = robot.action;
        }
        else
        {
            armAction = robot.action2;
        }
        if (Input.GetMouseButtonDown(1))
        {
            Cancel();
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {


            // Clicks are accepted only while the arm is idle ("waiting") or in any state whose
            // name contains "fish".
            if(armAction == "waiting" || armAction.Contains("fish"))
            {
                // Clicks over UI, or while the mouse is captured, do not start fishing.
                if(!mi.CheckForUI() && !mi.capture)
                {
                    if (mi.CheckForTagHit("water") || mi.CheckForTagHit("ocean") || mi.CheckForTagHit("pond"))
                    {

                        RaycastHit hit;
                        bool ok = false;
                        bool freshwatering = false;
                        // Casts 4 units along +z from a point 3.5 units right of the robot. A pond
                        // whose UsableItem mode is "none" cannot be fished; any other mode is
                        // passed to the robot as fresh.
                        if (Physics.Raycast(robot.gameObject.transform.position +new Vector3(3.5f, 0, 0), Vector3.forward, out hit, 4.0f))
                        {
                            right = true;
                            if (ei.CanEquip("fish"))
                            {
                                Debug.Log(hit.transform.tag);
                                
                                if (hit.transform.tag == "water")
                                {
                                    ok= true;
                                    Debug.Log("water");
                                    freshwatering = true;
                                }
                                else if (hit.transform.tag == "ocean")
                                {
                                    ok = true;
                                    Debug.Log("ocean");
                                    freshwatering = false;
                                }
                                else if (hit.transform.tag == "pond")
                                {
                                    ok=true;
                                    Debug.Log("pond");
                                    freshwatering = false;
                                    string fresh = hit.transform.gameObject.GetComponent<UsableItem>().mode;
                                    if (fresh == "none")
                                    {
                                        ok = false;
                                    }
                                    else
                                    {
                                        robot.fresh = fresh;
                                    }
                                }
                            }
                        }
                        // The left side is tried only if the right side found no usable water. A
                        // left hit always switches to the left arm, even when that hit turns out
                        // not to be water.
                        if (Physics.Raycast(robot.gameObject.transform.position + new Vector3(-3.5f, 0, 0), Vector3.forward, out hit, 4.0f) && !ok)
                        {
                            right = false;
                            if (FindObjectOfType<equipInfo>().CanEquip("fish"))
                            {

                                if (hit.transform.tag == "water")
                                
                                {
                                    ok= true;
                                    Debug.Log("water");
                                    freshwatering = true;
                                }
                                else if (hit.transform.tag == "ocean")
                                {
                                    ok = true;
                                    Debug.Log("ocean");
                                    freshwatering = false;
                                }
                                else if (hit.transform.tag == "pond")
                                {
                                    ok = true;
                                    freshwatering = false;
                                    string fresh = hit.transform.gameObject.GetComponent<UsableItem>().mode;
                                    Debug.Log("pond " + fresh);
                                    if (fresh == "none")
                                    {
                                        ok = false;
                                    }
                                    else
                                    {
                                        robot.fresh = fresh;
                                    }
                                }
                            }
                        }
                        

                        if (!reeling)
                        {
							if (!hook)
							{
								// Clicking while waiting for a bite, with nothing hooked, pulls
								// the line back and sets the arm to "empty".
								if (armAction == "fishWait")
								{
									hook = false;
									reeling = false;
									if (right)
									{
										robot.action = "empty";
									}
									else
									{
										robot.action2 = "empty";
									}
								}
								else if (armAction == "waiting" & ok)
								{
									if (right)
									{
                                        if (freshwatering)
                                        {
                                            robot.action = "fishLK";
                                        }
                                        else 
                                        {
                                            robot.action = "fishOC";
                                        }
									}
									else
									{
                                        if (freshwatering)
                                        {
                                            robot.action2 = "fishLK";
                                        }
                                        else
                                        {
                                            robot.action2 = "fishOC";
                                        }
                                    }
									reeling = false;
									mi.harvesting = true;
									tmk.ForceStart(0.5f);
								}
							}
							else
							{
								// With a fish hooked, reeling begins only if the arm reports
								// "fishNone" when the click comes. This stops the indicator and
								// the bite timer, so the fish cannot get loose.
								if (armAction == "fishWait")
								{
									if (right)
									{
										robot.action = "empty";
									}
									else
									{
										robot.action2 = "empty";
									}
									hook = false;
								}
								else if (armAction == "fishNone")
								{
                                    reeling = true;
                                    if (right)
									{
										robot.action = "fishReel";
										GameObject.Find("orange").GetComponent<blink>().Stop();
									}
									else
									{
                                        robot.action2 = "fishReel";
										GameObject.Find("orange1").GetComponent<blink>().Stop();
									}
									tmk.Stop(true);
								}
							}
                        }
                        

                    }

                }
            }
        }
        // If the arm is back to "fishWait" while reeling, the reel has finished, so the local
        // flags are cleared.
        if (armAction == "fishWait" && reeling)
        {
            reeling = false;
            mi.harvesting = false;
            hook = false;
        }
        // Bite rolls happen only while not reeling. A hook still set from the previous tick means
        // the player did not click in time.
        if (tmk.CheckStatus() && !reeling)
        {
            int rndm = UnityEngine.Random.Range(0, 100);
            float nexthit = UnityEngine.Random.Range(0.6f, 1.2f);
            if (hook)
            {
                hook = false;
                if (right)
                {
                    GameObject.Find("orange").GetComponent<blink>().Stop();
                }
                else
                {
                    GameObject.Find("orange1").GetComponent<blink>().Stop();
                }
                if (right)
                {
                    robot.action = "fishLoose";
                }
                else
                {
                    robot.action2 = "fishLoose";
                }
            }
            // rndm is 0 to 99. A bite needs rndm to be a multiple of the bait number: at the
            // default 40 with fishing level 0 that is 0, 40 or 80, so 3 in 100 per 0.4 s tick;
            // gold coin (12) gives 9 in 100. The bait number must stay nonzero, because % by zero
            // throws.
            if (rndm % getBaitNumber() == 0)
            {
                if (armAction == "fishNone" || armAction=="fish4")
                {
                    hook = true;
                    if (right)
                    {
                        robot.action = "fishTense";
                    }
                    else
                    {
                        robot.action2 = "fishTense";
                    }
                    if (right)
                    {
                        GameObject.Find("orange").GetComponent<blink>().blinkLetter();

                    }
                    else
                    {
                        GameObject.Find("orange1").GetComponent<blink>().blinkLetter();
                    }
                    // After a bite, the next tick comes in 0.6 to 1.2 s, which is the time the
                    // player has to click. The return skips the normal 0.4 s restart.
                    tmk.Start(nexthit);
                    return;
                }
            }
            tmk.Start(0.4f);
        }
    }

    /// <summary>
    /// A lower number means more bites. The bait is read from the poleUpgrade slot, and the fishing
    /// level is subtracted, so higher skill also raises the bite rate.
    /// </summary>
    public int getBaitNumber()
    {
        // poleUpgrade
        string bait = GameObject.Find("poleUpgrade").GetComponentInChildren<ItemSlot>().Name;
        int baitNumber = 40;
        if (bait == "flower") { baitNumber = 19; }
        else if (bait == "flower1") { baitNumber = 17; }
        else if (bait == "apple") { baitNumber = 21; }
        else if (bait == "cactuspear") { baitNumber = 24; }
        else if (bait == "berry") { baitNumber = 22; }
        else if (bait == "popcorn") { baitNumber = 14; }
        else if (bait == "coppercoin") { baitNumber = 19; }
        else if(bait == "silvercoin") { baitNumber = 17; }
        else if (bait == "goldcoin") { baitNumber = 12; }
        else if (bait == "gin") { baitNumber = 14; }
        else if (bait == "beer") { baitNumber = 21; }
        else if (bait == "tequila") { baitNumber = 17; }
        else if (bait == "vodka") { baitNumber = 19; }
        return baitNumber - cnsm.GetLevel("fishing");
    }

    /// <summary>
    /// Both arms get "fishCancel", whichever one was fishing. Any fishRotate in the scene is also
    /// told to end.
    /// </summary>
    public void Cancel()
    {
        tmk.Stop(true);
        hook = false;
        reeling = false;
        mi.harvesting = false;
        mi.capture = false;
        robot.action = "fishCancel";
        robot.action2 = "fishCancel";
        fishRotate fr = FindObjectOfType<fishRotate>();
        if(fr != null)
            fr.End();
    }
    /// <summary>
    /// Shows the fishing cursor on hover only when the hand is empty and fishing gear can be
    /// equipped.
    /// </summary>
    private void OnMouseOver()
    {
        if (mi.ItemName == "empty" && ei.CanEquip("fish"))
        {
            mi.SetCursor("fish");
        }
    }
    private void OnMouseExit()
    {
        if (mi.ItemName == "empty")
        {
            mi.SetCursor("n");
        }
    }
}
