/*
 * Draws and animates the fishing line: this object's LineRenderer is the line, and the parent's
 * LineRenderer is the rod, which can bend or straighten. ReelLine starts a catch: it spawns the
 * challenge prefab in front of the camera, bends the rod and starts timer tk. Update calls ThrowL
 * on each tk tick, and ThrowL either pulls the line in, resolves a catch, or draws slack. Arm
 * state is read from the roboProp RotateAround object. Timer tk2 sets the active arm back to
 * "empty" one second after a catch resolves. SetFish picks the fish to be caught.
 */
using System.Collections.Generic;
using UnityEngine;
using static CustomText;
using System.Linq;

public class ThrowLine : MonoBehaviour
{
    public GameObject[] Fish;
    GameObject selectedFish;
    public GameObject prefabChallenge;
    /// <summary>
    /// These are line points in the line's own space. Start replaces them with a copy that has z
    /// negated when left is set, which mirrors the droop of the line's tail.
    /// </summary>
    Vector3[] slackline = { 
        new Vector3(-0.900f, 0.50f, 0.0f), 
        new Vector3(-2.900f, -3.35f, 0.0f), 
        new Vector3(-4.900f, -3.35f, 0.0f),
        new Vector3(-6.900f, -3.35f, 0.0f),
        new Vector3(-8.900f, -3.35f, 0.0f),
        new Vector3(-10.900f, -3.35f, 0.5f),
        new Vector3(-12.900f, -3.35f, 1.0f),
        new Vector3(-14.900f, -3.35f, 1.15f),
        new Vector3(-16.900f, -3.35f, 1.2f),
        new Vector3(-18.9f, -3.35f, 1.3f),
        new Vector3(-20.0f, -6.70f, 1.35f)};

    Vector3[] bendline = {
        new Vector3(3.3f, -3.5f, 0f),
        new Vector3(1f, -1.2f, 1.1f),
        new Vector3(-0.75f, -0.4f, 1.2f)
    };
    Vector3[] unBendln = { };
    public Vector3[] thrLine = { };
    LineRenderer ln;
    LineRenderer orgln;

    Vector3 lineEnd;
    Vector3 dest;

    TimeKeeper tk = new TimeKeeper();
    TimeKeeper tk2 = new TimeKeeper();
    public Sprite bend;
    public Sprite straight;
    public SpriteRenderer spr;
    Consume consme;
    Vector3 ORGN;
    Vector3 BND;

    int times = 0;
    int rand = -1;
    public bool left;
    public bool freshwater=true;
    public string pond="none";

    // Start is called before the first frame update
    void Start()
    {
		if (left)
		{
            slackline = new Vector3[] { 
                    new Vector3(-0.900f, 0.50f, 0.0f), 
                    new Vector3(-2.900f, -3.35f, 0.0f), 
                    new Vector3(-4.900f, -3.35f, 0.0f),
                    new Vector3(-6.900f, -3.35f, 0.0f),
                    new Vector3(-8.900f, -3.35f, 0.0f),
                    new Vector3(-10.900f, -3.35f, -0.5f),
                    new Vector3(-12.900f, -3.35f, -1.0f),
                    new Vector3(-14.900f, -3.35f, -1.15f),
                    new Vector3(-16.900f, -3.35f, -1.2f),
                    new Vector3(-18.9f, -3.35f, -1.3f),
                    new Vector3(-20.0f, -6.70f, -1.35f)};
                    
            bendline= new Vector3[] {
                        new Vector3(3.3f, -3.5f, 0f),
                        new Vector3(1f, -1.2f, -1.1f),
                        new Vector3(-0.9f, -0.1f, -1.2f)
            };
        }
        consme = FindObjectOfType<Consume>();
        nfm = FindObjectOfType<notifyMessage>();
        GameObject go2 = GameObject.Find("TimeControl");
        if (go2 != null)
        {
            timeOfDay = go2.GetComponent<timeOfDay>();
        }
        ln = this.gameObject.GetComponent<LineRenderer>();
        orgln = gameObject.transform.parent.GetComponent<LineRenderer>();
        // Keeps the rod's original two points so UnBendLine can put them back after BendLine has
        // overwritten them.
        unBendln = new Vector3[] { orgln.GetPosition(0), orgln.GetPosition(1) };
        robot = GameObject.Find("roboProp").GetComponent<RotateAround>();
        mi = FindObjectOfType<MouseItem>();
        // BND is the bent rod tip where the tense line attaches. ORGN is the line's first point,
        // lineEnd is the moving cast tip, and thrLine stores the cast pose for ResetLine.
        BND = new Vector3(-0.9f, -0.1f, 0f);
        ORGN = ln.GetPosition(0);
        lineEnd = new Vector3(-20.0f, -7.2f, 0.0f);
        thrLine = new Vector3[] { ORGN, lineEnd };
    }
    RotateAround robot;
    public GameObject SetFish()
    {
        if (pond == "none")
        {
            PlanetSelect planet = FindObjectOfType<PlanetSelect>();
            bool deep = false;
            if (planet != null)
            {
                int underworld = planet.underworld;
                // An underworld value from 0 to 12 counts as deep water. A fish qualifies only if
                // its underworld flag equals deep, so deep-only and surface-only fish never mix.
                if (underworld >= 0 && underworld <= 12)
                {
                    deep = true;
                }
            }
            List<GameObject> eligible = new List<GameObject>();
            List<GameObject> eligible2 = new List<GameObject>();
            for (int i = 0; i < Fish.Length; i++)
            {
                if (freshwater == Fish[i].GetComponent<fishInfo>().freshwater)
                {
                    if (deep == Fish[i].GetComponent<fishInfo>().underworld)
                    {
                        // An empty planet string lets a fish appear anywhere. Otherwise the fish's
                        // planet string must contain the current planetType, and with no
                        // PlanetSelect in the scene only fish with an empty planet string pass.
                        if (Fish[i].GetComponent<fishInfo>().planet == "" || (planet != null && Fish[i].GetComponent<fishInfo>().planet.Contains(planet.planetType)))
                        {
                            // eligible leaves out fish that require alcohol; eligible2 keeps every
                            // fish that passed the filters.
                            if (Fish[i].GetComponent<fishInfo>().requirment != "alcohol")
                            {
                                eligible.Add(Fish[i]);
                            }
                            eligible2.Add(Fish[i]);
                        }
                    }
                }
            }
            
            string bait = GameObject.Find("poleUpgrade").GetComponentInChildren<ItemSlot>().Name;
            List<string> booze = new List<string>() {"vodka", "beer", "gin", "tequila" };
            // A nonzero alcohol level or a drink as bait opens the alcohol-only fish. With int
            // bounds, Random.Range leaves out Count, so every index is valid; with no eligible
            // fish it returns 0 and the indexing throws.
            if (consme.alcLevel != 0 || booze.Contains(bait))
            {
                rand = UnityEngine.Random.Range(0, eligible2.Count);
                selectedFish = eligible2[rand];
                return selectedFish;
            }
            else
			{
                rand = UnityEngine.Random.Range(0, eligible.Count);
                selectedFish = eligible[rand];
                return selectedFish;
            }
        }
        else
        {
            // Pond mode picks the first fish whose ItemName matches pond and returns null if none
            // does. rand = -2 marks a chosen fish, as opposed to -1, which ThrowL reads as
            // "nothing selected".
            for (int i = 0; i < Fish.Length; i++)
            {
                if (Fish[i].GetComponent<fishInfo>().ItemName == pond)
                {
                    rand = -2;
                    selectedFish = Fish[i];
                    return Fish[i];
                }
            }
            return null;
        }
    }
    bool reeling = false;
    bool catchbl = false;
    MouseItem mi;
    notifyMessage nfm;
    public void Catchable()
    {
        catchbl = true;
    }
    public void ThrowL()
    {
        // Resolves a cast after the wait or catch. If a fish was selected and reeled all the way,
        // it is spawned 0.5 below the line and announced. Otherwise the arm is set to "fishCaught"
        // and the line is straightened and lifted 3.5 units. Either way tk2 clears the arm one
        // second later.
        if (armAction == "fishWait" || armAction == "fishCaught")
        {
            tk.Stop();
            if (rand != -1 && catchbl)
            {
                Debug.Log(selectedFish.GetComponent<fishInfo>().ItemName);
                Instantiate(selectedFish, transform.position - new Vector3(0, 0.5f, 0), selectedFish.transform.rotation);
                nfm.CreateMessage(selectedFish.GetComponent<fishInfo>().noticeName, 0); 
                // Clearing rand and catchbl means the same fish can be spawned only once.
                rand = -1;
                catchbl = false;
            }
            else
            {
                if (right)
                {
                    robot.action = "fishCaught";
                }
                else
                {
                    robot.action2 = "fishCaught";
                }
                reeling = false;
                UnBendLine();
                ln.positionCount = 2;
                lineEnd = lineEnd + new Vector3(0, 3.5f, 0);
                ln.SetPositions(new Vector3[] { ORGN , lineEnd });
            }
            tk2.ForceStart(1.0f);
        }

        else if (reeling)
        {
            BendLine();
            
            ln.positionCount = 2;
            ln.SetPositions(new Vector3[] { BND, lineEnd });
            lineEnd = lineEnd + new Vector3(0.2f, 0, 0);
            // Each 0.05 s tick moves the tip 0.2 units in x, which is 4 units per second. Reeling
            // ends once lineEnd.x passes ORGN.x − 0.1. For example, starting at -20 with an origin
            // at x = 0 takes about 100 ticks, or 5 seconds.
            if (ORGN.x - lineEnd.x < 0.1f)
            {
                if (right)
                {
                    robot.action = "fishCaught";
                }
                else
                {
                    robot.action2 = "fishCaught";
                }
                reeling = false;
                // Reaching the rod marks the fish as catchable, so the next ThrowL in a wait or
                // catch state spawns it.
                catchbl = true;
                UnBendLine();
                ln.positionCount = 2;
                lineEnd = lineEnd + new Vector3(0.0f, 3.5f, 0.0f);
                ln.SetPositions(new Vector3[] { ORGN, lineEnd });
                
            }
            tk.Start(0.05f);
        }
        else
        {
            ln.SetPosition(1, lineEnd);
            float totval = 6.7f;
            float totx = -4.3f;
            ln.positionCount = slackline.Length;
            // Builds the slack curve in place, keeping the end points and each point's z. Interior
            // x values start at -4.3 and drop by 1.7 per point. y is -6.7 + totval/2, with totval
            // losing a third each step: 6.7 gives -3.35, then 4.47 gives -4.47, then 2.98 gives
            // -5.21, and so on toward -6.7.
            for (int i = 1; i < slackline.Length - 1; i++)
            {
                slackline[i] = new Vector3(totx, -6.70f + 0.5f * totval, slackline[i].z);
                totval = totval - ((1.0f / 3.0f) * totval);
                totx = totx - 1.7f;
            }
            ln.SetPositions(slackline);
            // The slack pose is drawn once, and tk stays stopped until a reel or restart starts it
            // again.
            tk.Stop();
        }
    }
    public void BendLine()
    {
        spr.sprite = bend;
        // The bent rod uses three points and the straight rod uses two, so positionCount has to be
        // set before the points are written.
        orgln.positionCount = 3;
        orgln.SetPositions(bendline);
    }
    public void UnBendLine()
    {
        spr.sprite = straight;
        orgln.positionCount = 2;
        orgln.SetPositions(unBendln);
    }
    public void RestartLine()
    {
        times = 0;
        // A 0.005 s delay makes ThrowL run on the next frame or so.
        tk.Start(0.005f);
        UnBendLine();
    }

    /// <summary>
    /// Puts the line back to the stored cast pose. This undoes the 3.5-unit lifts and any progress
    /// from reeling.
    /// </summary>
    public void ResetLine()
    {
        reeling = false;
        ln.positionCount = 2;
        lineEnd = thrLine[1];
        ln.SetPositions(thrLine);
    }
    bool right;
    timeOfDay timeOfDay = null;
    /// <summary>
    /// "true" and "false" set the water type and leave pond as it was. Any other value except
    /// "none" names a pond, which makes SetFish pick by name. A pond name, once set, stays until a
    /// different pond name replaces it.
    /// </summary>
    public void ReelLine(string fresh)
    {
        if (fresh == "false")
            freshwater = false;
        else if (fresh == "true")
            freshwater = true;
        else if (fresh != "none")
            pond = fresh;

        reeling = true;
        // The challenge is placed 2 units along z from the Main Camera and parented to it, so it
        // follows the view.
        GameObject go =Instantiate(prefabChallenge, GameObject.Find("Main Camera").transform.position + new Vector3(0,0,2), prefabChallenge.transform.rotation);
        go.transform.parent = GameObject.Find("Main Camera").transform;
        tk.Start(0.005f);
        ln.positionCount = 2;
        ln.SetPositions(new Vector3[] { BND, lineEnd });
        BendLine();
    }
    public void TenseLine()
    {
        ln.positionCount = 2;
        ln.SetPositions(new Vector3[] { BND, lineEnd });
        BendLine();
    }
    string armAction;
    // Update is called once per frame
    void Update()
    {
        // The right arm counts as active whenever its action is not "waiting"; otherwise the left
        // arm's action2 is used. ThrowL reads right to choose which arm's state to change.
        if (robot.action != "waiting")
        {
            armAction = robot.action;
            right = true;
        }
        else
        {
            right = false;
            armAction = robot.action2;
        }
        if (tk.CheckStatus())
        {
            ThrowL();
        }
        // tk2 is a one-shot timer: it sets the active arm to "empty" and then stops itself.
        if (tk2.CheckStatus())
        {
            if (right)
            {
                robot.action = "empty";
            }
            else
            {
                robot.action2 = "empty";
            }
            tk2.Stop(true);
        }
    }
}
