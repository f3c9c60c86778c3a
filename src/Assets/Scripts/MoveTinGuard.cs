/*
 * Controls a fuel-powered guard unit. It wanders within a set distance of its patrol point,
 * attacks objects tagged "enemy" within 9 units, and shuts down when its fuel runs out. Update
 * moves the unit every frame but only chooses a new target when the timer fires, and each choice
 * costs 0.1 fuel. StartIt sets the unit up and is tried again from Update until a notifyMessage is
 * found. GetSave and SetColor write and read fuel, the patrol point and each body part's dye as
 * lines of text.
 */
using UnityEngine;
public class MoveTinGuard : MonoBehaviour
{
    Animator am;
    public float Speed = 0.2f;
    CustomizeTinGuard tinGuard;
    /// <summary>
    /// Update compares this string exactly against "Move", "Attack" and "NoFuel".
    /// </summary>
    public string status = "NoFuel";
    public float Fuel;
    /// <summary>
    /// How far the unit may stray from Patrol; once it is farther away, its target is set back to
    /// Patrol.
    /// </summary>
    public float Leash = 16F;
    GameObject Enemy;
    SpriteRenderer spr;
    Vector3 target;
    MouseItem mi;
    notifyMessage nm;
    bool local;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CpuMovement cmove = new CpuMovement();
    public Vector3 Patrol;
    CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    void Start()
    {
        
        StartIt();
    }

    public string ConvertV3(Vector3 v)
    {
        // Joins the components with commas using the "r" format and the invariant culture, so the
        // decimal point is always "." and the values read back exactly; (1.5, -2, 0) becomes
        // "1.5,-2,0".
        return "" + v.x.ToString("r", System.Globalization.CultureInfo.InvariantCulture) + ","
                  + v.y.ToString("r", System.Globalization.CultureInfo.InvariantCulture) + ","
                  + v.z.ToString("r", System.Globalization.CultureInfo.InvariantCulture) + "";
    }

    public string GetSave()
    {
        // The save has three lines: fuel, patrol point and dye entries. Fuel uses the current
        // culture, unlike ConvertV3.
        string save = Fuel.ToString("r") + "\r\n";
        save += ConvertV3(Patrol) + "\r\n";
        string clr = "";

        // For each dye, every body part whose color equals that dye's color adds an entry such as
        // "dyename:h,". A part that matches no dye adds nothing.
        for (int i = 0; i < tinGuard.dyeColor.Count; i++)
        {
            if (tinGuard.Head.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":h,";
            }
            if (tinGuard.Vest.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":v,";
            }
            if (tinGuard.Hat.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":ht,";
            }
            if (tinGuard.Pocket.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":p,";
            }
            if (tinGuard.Tie.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":t,";
            }
            if (tinGuard.Bow.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":b,";
            }
            if (tinGuard.EyeClosed.GetComponent<SpriteRenderer>().color == tinGuard.dyeColor[i])
            {
                clr += tinGuard.Dye[i] + ":e,";
            }
        }
        clr += "\r\n";
        save += clr;
        return save;
    }

    public void SetColor(string clr)
    {
        // The guard is only switched on if Fuel has been set above zero before this call.
        if (Fuel > 0)
        {
            tinGuard.TurnOn();
        }
        string[] cols = clr.Split(',');
        // Entries are only applied when there are more than five comma-separated pieces. With all
        // seven parts dyed, the trailing comma gives 8 pieces; with five parts there are 6 and it
        // still works; with four there are 5 and nothing is applied.
        if (cols != null && cols.Length > 5)
        {
            foreach (string s in cols)
            {
                if (s.Contains(":"))
                {
                    // Any piece that contains ":" splits into at least two parts, so seg[1] always
                    // exists.
                    string[] seg = s.Split(':');
                    string dye = seg[0];
                    string part = seg[1];
                    // The loop runs up to dyeColor.Count but reads names from Dye, so Dye must be
                    // at least as long.
                    for (int i = 0; i < tinGuard.dyeColor.Count; i++)
                    {
                        if (dye == tinGuard.Dye[i])
                        {
                            if (part == "h")
                            {
                                tinGuard.Head.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "ht")
                            {
                                tinGuard.Hat.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "p")
                            {
                                tinGuard.Pocket.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "b")
                            {
                                tinGuard.Bow.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "t")
                            {
                                tinGuard.Tie.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "e")
                            {
                                tinGuard.EyeClosed.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                            else if (part == "v")
                            {
                                tinGuard.Vest.GetComponent<SpriteRenderer>().color = tinGuard.dyeColor[i];
                            }
                        }
                    }
                }
            }
        }
    }
    public void LoadSave(int start, string[] objs)
    {

    }

    void OnMouseOver()
    {
        // Hovering only sets capture when the mouse item's name is "empty", and leaving only
        // clears it under the same condition.
        local = true;
        if (mi != null)
        {
            if (mi.ItemName == "empty")
            {
                mi.capture = true;
            }
        }
    }
    void OnMouseExit()
    {
        local = false;
        if (mi != null)
        {
            if (mi.ItemName == "empty")
            {
                mi.capture = false;
            }
        }
    }

    void Update()
    {
        // nm is null until StartIt has finished, so setup is tried again every frame until then.
        if (nm != null)
        {
            if (status == "Move")
            {
                // In Move, the unit keeps moving every frame along the last computed direction,
                // including between target choices.
                transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
            }
            else if (status == "Attack")
            {
                if (Enemy != null)
                {
                    tinGuard.Attack(Enemy.transform.position);
                    // An enemy farther than 9 units away is dropped; this is the same distance
                    // used to pick one.
                    if (Vector3.Distance(Enemy.transform.position, transform.position) > 9f)
                    {
                        status = "Move";
                    }
                }
                else
                {
                    status = "Move";
                }
            }
            // Choices happen every 6 seconds while the unit has fuel, and the unit checks again
            // every 2.5 seconds once it runs out.
            if (tmk.CheckStatus())
            {
                if (Fuel > 0f)
                {
                    // Inside the leash, the target is a random point up to 10 units away on each
                    // axis; outside it, the target is Patrol.
                    if (Vector3.Distance(transform.position, Patrol) < Leash)
                    {
                        target = transform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), 0);
                    }
                    else
                    {
                        target = Patrol;
                    }
                    tinGuard.Look(target);
                    if (status == "Move")
                    {
                        // Enemies are only searched for in Move, and the first one within 9 units
                        // in the array's order is chosen.
                        GameObject[] enms = GameObject.FindGameObjectsWithTag("enemy");
                        foreach (GameObject enm in enms)
                        {
                            if (Vector3.Distance(enm.transform.position, transform.position) < 9f)
                            {
                                Enemy = enm;
                                status = "Attack";
                                break;
                            }
                        }
                    }
                    if (status == "Move")
                    {
                        // PutAway is only called if no enemy was found.
                        tinGuard.PutAway();
                    }
                    // The direction is recalculated even while attacking, but it is only used for
                    // movement in Move.
                    md = cmove.MouseAngle(target, transform.position);
                    // At 0.1 fuel per 6-second choice, a Fuel of 3 lasts 30 choices, about 180
                    // seconds.
                    Fuel -= 0.1f;
                    tmk.Start(6f);
                }
                else
                {
                    status = "NoFuel";
                    tinGuard.TurnOff();
                    tmk.Start(2.5f);
                }
            }
        }
        else
        {
            StartIt();
        }
    }
    public void StartIt()
    {
        mi = FindObjectOfType<MouseItem>();

        // Setup is skipped while the mouse item's name is "tinguard", and Update keeps calling
        // this until it goes through.
        if (mi.ItemName != "tinguard")
        {
            if (nm == null)
            {
                // Patrol is only set on the first successful setup, because nm is assigned right
                // after this.
                Patrol = transform.position;
            }
            nm = FindObjectOfType<notifyMessage>();
            tinGuard = gameObject.GetComponent<CustomizeTinGuard>();
            target = transform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), 0);
            md = cmove.MouseAngle(target, transform.position);
            // The first target choice comes 0.1 seconds after setup.
            tmk.Start(0.1f);
        }
    }
}
