/*
 * Lets the player drop the item held on the mouse cursor onto this character. Releasing the left
 * button while over it runs CheckItem, which matches MouseItem.ItemName against edibleList and
 * applies health, energy, alcohol, Order and Chaos through the shotHit, energyLevel and heartLevel
 * components, then plays the item's sound if something was consumed. In Update, a timer cycle
 * decays alcohol, Order, Chaos and Smoke, and a faster timer has updateMask fade the face
 * overlays. It also swaps the eye sprites briefly in EyeOpen, and keeps an xp pool that
 * LevelUpTrait spends on named entries of Levels.
 */
using UnityEngine;

public class Consume : MonoBehaviour {

    /// <summary>
    /// Cursor item, looked up in Start or lazily in OnMouseEnter; CheckItem reads and decrements
    /// its quantity.
    /// </summary>
    private MouseItem mi;

    /// <summary>
    /// Set by OnMouseEnter and cleared by OnMouseExit, so a left-button release only consumes while
    /// the cursor is over this object.
    /// </summary>
    private bool mouseOver;

    public AudioClip audioClip;

    /// <summary>
    /// Raised by each drink's Alcohol and lowered by .5 per tmk cycle; the gauge maps 0 to 250 onto
    /// alc.Ycord, and any excess over 250 is dealt as damage each cycle.
    /// </summary>
    public float alcLevel;

    public string statusName;

    public shotHit sh;

    public energyLevel el;

    /// <summary>
    /// heartLevel used as the alcohol gauge: Start sets its MaxHealth to 250 to match the 250
    /// divisor used for Ycord.
    /// </summary>
    public heartLevel alc;

    /// <summary>
    /// Prefab spawned into localPipe when tobacco is used; the tmk cycle destroys it once Smoke is
    /// no longer positive.
    /// </summary>
    public GameObject Pipe;
    public GameObject ShowStat;

    private GameObject localPipe;
    /// <summary>
    /// Order and Chaos are raised by edibles and drop by 5 per tmk cycle, clamped at 0; updateMask
    /// only looks at whether each is above 0.
    /// </summary>
    public int Order;
    public int Chaos;

    /// <summary>
    /// Not clamped: SpendXP can drive it negative.
    /// </summary>
    public int xp;

    /// <summary>
    /// Full travel of the gauge: Ycord = 0.01 - 3.4 + 3.4 * (alcLevel / 250), so 0 gives -3.39, 125
    /// gives -1.69 and 250 gives 0.01.
    /// </summary>
    private float alcCord = 3.4f;
    private float swapspd = 20f;
    /// <summary>
    /// Each tobacco adds 10 and each tmk cycle subtracts 1.4, so one pipe lasts 8 decrements (10 -
    /// 1.4*7 is still 0.2) and is destroyed on the following cycle.
    /// </summary>
    public float Smoke;

    /// <summary>
    /// tmk drives the decay cycle, tmkOp the open-eye duration and maskTimer the overlay fading.
    /// </summary>
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkOp = new CustomText.TimeKeeper();
    CustomText.TimeKeeper maskTimer = new CustomText.TimeKeeper();
    /// <summary>
    /// Only suppresses updateMask; decay and consumption still run.
    /// </summary>
    public bool Pause;

    public SpriteRenderer eyeL;
    public SpriteRenderer eyeR;
    public Sprite open;
    Sprite orgnSpr;

    /// <summary>
    /// Serializable so Levels can be edited in the Inspector; Value is the current level, capped by
    /// MaxValue, and BaseXp with ExperienceMultiply feed CalcXp.
    /// </summary>
    [System.Serializable]
    public class LevelUp
    {
        public string LvlName;
        public int Value = 1;
        public int MaxValue = 100;
        public int BaseXp = 100;
        public float ExperienceMultiply = .1f;
    }

    public LevelUp[] Levels;

    GameObject number;
    Vector3 org;

    /// <summary>
    /// Row matched by Name against MouseItem.ItemName; a health or energy of 0 selects the one-stat
    /// branches in CheckItem, and Order and Chaos default to 0.
    /// </summary>
    public class Edible
    {
        public string Name { get; set; }

        public float energy { get; set; }

        public float health { get; set; }

        public float Alcohol { get; set; }

        public int Order;
        public int Chaos;

    }


    /// <summary>
    /// The first entry whose Name matches is used. Entries with -0 compare equal to 0, so the
    /// deathcap, redcap and cotton candy take the energy-only branch and the morrel the health-only
    /// branch.
    /// </summary>
    public Edible[] edibleList = new[]
    {

        new Edible {Name = "apple", energy = 15f, health = 10f, Alcohol = 0},
        new Edible {Name = "berry", energy =  10 , health = 5, Alcohol = 0},
        new Edible {Name = "fishtuna", energy = 100, health = 55f, Alcohol = 0},
        new Edible {Name = "fishsnapper", energy =90, health = 30f, Alcohol = 0},
        new Edible {Name = "fishtrout", energy = 40, health = 20f, Alcohol = 0},
        new Edible {Name = "fishcod", energy = 50, health = 10f, Alcohol = 0},
        new Edible {Name = "fishmackerel", energy =45, health = 55f, Alcohol = 0},
        new Edible {Name = "fishsad", energy = 20, health = 10f, Alcohol = 0},
        new Edible {Name = "fishpleb", energy = 15, health = 15f, Alcohol = 0},
        new Edible {Name = "fishperch", energy = 20, health = 30f, Alcohol = 0},
        new Edible {Name = "fishpike", energy = 40, health = 100f, Alcohol = 0},
        new Edible {Name = "fishelectriceel", energy = 50, health =5f, Alcohol = 0},
        new Edible {Name = "fishelectricray", energy =60, health = 10f, Alcohol = 0},
        new Edible {Name = "fishghostshark", energy = 20, health = 5f, Alcohol = 0},
        new Edible {Name = "fishangler", energy = 75, health = -10f, Alcohol = 0},
        new Edible {Name = "fishcatfish", energy =45, health = 90f, Alcohol = 0},
        new Edible {Name = "fishalestes", energy =40, health = 50f, Alcohol = 0},
        new Edible {Name = "cactuspear", energy =10, health = 1f, Alcohol = 0},
        new Edible {Name = "coconut", energy =5, health = 20f, Alcohol = 0},
        new Edible {Name = "tequila", energy = 5, health = 5f, Alcohol = 15},
        new Edible {Name = "gin", energy = 5, health = 5f, Alcohol = 25},
        new Edible {Name = "beer", energy = 5, health = 5f, Alcohol = 5},
        new Edible {Name = "vodka", energy = 5, health = 5f, Alcohol = 10},
        new Edible {Name = "mushroomdeathcap", energy = 10, health = -0f, Alcohol = 0},
        new Edible {Name = "mushroomredcap", energy = 10, health = 0f, Alcohol = 0},
        new Edible {Name = "mushroommorrel", energy = -0, health = 15f, Alcohol = 0},
        new Edible {Name = "beet", energy = 5, health = 40f, Alcohol = 0},
        new Edible {Name = "pepper", energy = 15, health = 5f, Alcohol = 0},
        new Edible {Name = "bread", energy = 10, health = 25f, Alcohol = 0},
        new Edible {Name = "popcorn", energy = 10, health = 10f, Alcohol = 0},
        new Edible {Name = "cottoncandy", energy = 20, health = -0, Alcohol = 0},
        new Edible {Name = "honeycomb", energy =150, health = 40f, Alcohol = 0},
        new Edible {Name = "honeyjar", energy = 120, health = 20f, Alcohol = 0},
        new Edible {Name = "sharkfin", energy =120, health = 120f, Alcohol = 0},
        new Edible {Name = "corn", energy =5, health = 5f, Alcohol = 0},
        new Edible {Name = "nectarpod", energy =5, health = 5f, Alcohol = 0},
        new Edible {Name = "ordervase", energy =20, health = 20f, Alcohol = 0, Order = 100, Chaos = 0},
        new Edible {Name = "chaosvase", energy =20, health = 20f, Alcohol = 0, Order = 0, Chaos = 100}

    };

    // Start is called before the first frame update
    void Start()
    {
        // Face overlays are looked up by name; updateMask retries the lookup while any of them is
        // missing.
        ch = GameObject.Find("FaceCH");
        or = GameObject.Find("FaceOR");
        orl = GameObject.Find("FaceORL");


        // Eye renderers set in the Inspector are kept; otherwise they are found by name, and
        // Update keeps retrying while eyeL is null.
        if (eyeL != null && eyeR != null)
        {
            orgnSpr = eyeL.sprite;
        }
        else
        {
            var eL = GameObject.Find("robo_eye_BackL");
            var eR = GameObject.Find("robo_eye_Back");
            if (eL != null)
            {
                eyeL = eL.GetComponent<SpriteRenderer>();
                orgnSpr = eyeL.sprite;
            }
            if (eR != null)
            {
                eyeR = eR.GetComponent<SpriteRenderer>();
            }
        }
            // sh and el are taken from this object or its children, replacing any Inspector
            // values.
            mi = GameObject.FindObjectOfType<MouseItem>();
            sh = gameObject.GetComponentInChildren<shotHit>();
            el = gameObject.GetComponentInChildren<energyLevel>();
           
            
            tmk.Start(5f);
            maskTimer.Start(.33f);
            alc.MaxHealth = 250f;

        // Stopped so the eye reset in Update does not fire until EyeOpen starts it.
        tmkOp.Stop();
    }

    /// <summary>
    /// Shows the open sprite on both eyes and starts tmkOp with .75; Update puts orgnSpr back when
    /// it reports done. Only eyeL is null-checked.
    /// </summary>
    public void EyeOpen()
    {
        if(eyeL != null) 
        {
            eyeL.sprite = open;
            eyeR.sprite = open;
            tmkOp.Start(.75f);
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        // The && order means CheckItem runs only on a release over this object, and the sound
        // plays only when it returns true.
        if((Input.GetMouseButtonUp(0) && mouseOver ) && CheckItem())
        {      
            GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = audioClip;

            GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();
        }

        if(eyeL == null)
        {
            var eL = GameObject.Find("robo_eye_BackL");
            var eR = GameObject.Find("robo_eye_Back");
            if (eL != null)
            {
                eyeL = eL.GetComponent<SpriteRenderer>();
                orgnSpr = eyeL.sprite;
            }
            if (eR != null)
            {
                eyeR = eR.GetComponent<SpriteRenderer>();
            }
        }

        if(tmkOp.CheckStatus())
        {
            eyeL.sprite = orgnSpr;
            eyeR.sprite = orgnSpr;
            tmkOp.Stop();
        }

        if(tmk.CheckStatus())
        {
            // Repositions the gauge before decaying, so it shows the level from the start of the
            // cycle.
            alc.Ycord = 0.01f + (-alcCord + alcCord * (alcLevel / 250f));
            if (alcLevel > 0)
            {
                // Damage uses the already decayed value: alcLevel 260 becomes 259.5 and deals 9.5
                // damage.
                alcLevel -= .5f;

                if (alcLevel > 250f)
                    sh.DealDamage(alcLevel - 250f, true);
            }
            // Restarted right away; Order, Chaos and Smoke below decay in the same cycle.
            tmk.Start(5f);

            if (Order > 0)
            {
                // Clamped so odd values reach exactly 0: 12 goes to 7, 2, then 0.
                Order -= 5;

                if (Order < 0)
                    Order = 0;
            }

            if (Chaos > 0)
            {
                Chaos -= 5;

                if (Chaos < 0)
                    Chaos = 0;
            }

            if(Smoke > 0)
                Smoke -= 1.4f;
            else
            {
                if(localPipe != null)
                    Destroy(localPipe);
            }
                
        } 

        // Fading advances only once per maskTimer period, not every frame.
        if(maskTimer.CheckStatus())
        {
            if(!Pause)
                updateMask();
            maskTimer.Start(.33f);
        }


       
    }

    /// <summary>
    /// Neither method checks bounds.
    /// </summary>
    public void AddXP(int exp)
    {
        xp += exp;
    }

    public void SpendXP(int exp)
    {
        xp -= exp; 
    }

    GameObject ch;
    GameObject or;
    GameObject orl;

    /// <summary>
    /// Fades each overlay toward white or clear. With Chaos &lt; 1, "or" shows only if Order &gt; 0
    /// and "orl" fades out. With Chaos &gt; 0, "or" fades out, "ch" shows, and "orl" shows only if
    /// Order &gt; 0. Each call closes a fraction Time.deltaTime * swapspd of the gap, for example
    /// about 0.33 at 60 fps, so a full fade takes several timer periods.
    /// </summary>
    public void updateMask()
    {
        // Retries the name lookups while any overlay is missing.
        if(ch == null || or == null || orl == null)
        {
            ch = GameObject.Find("FaceCH");
            or = GameObject.Find("FaceOR");
            orl = GameObject.Find("FaceORL");
        }

        if(Chaos < 1)
        {
            if(Order > 0)
            {
                if (or != null)
                {
                    var t = or.GetComponent<SpriteRenderer>();
                    t.color = Color.Lerp(t.color, new Color(1, 1, 1, 1), Time.deltaTime * swapspd);
                }
            }
            else
            {
                if (or != null)
                {
                    var t = or.GetComponent<SpriteRenderer>();
                    t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
                }
            }
            

            if (orl != null)
            { 
                var t = orl.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
            }
        }
        else if(Order > 0)
        {
            
            if(or != null)
            { 
                var t = or.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
            }
            
            
        }
        else
        {
            
            if (or != null)
            {
                var t = or.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
            }
            

            if (orl != null)
            {
                var t = orl.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
            }
        }

        if(Chaos > 0)
        {
            if (ch != null)
            {
                var t = ch.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, new Color(1, 1, 1, 1), Time.deltaTime * swapspd);
            }

            if(Order > 0)
            {
                if(orl != null)
                {
                    var t = orl.GetComponent<SpriteRenderer>();
                    t.color = Color.Lerp(t.color, new Color(1, 1, 1, 1), Time.deltaTime * swapspd);
                }
                
            }
        }
        else
        {
            if (ch != null)
            {
                var t = ch.GetComponent<SpriteRenderer>();
                t.color = Color.Lerp(t.color, Color.clear, Time.deltaTime * swapspd);
            }
        }


    }

    /// <summary>
    /// Consumes from the cursor stack and returns whether anything was used. count is captured
    /// before the tobacco decrement.
    /// </summary>
    public bool CheckItem()
    {
        bool consumed = false;
        int count = mi.quantity;

        // Tobacco is handled here because it has no edibleList entry; the pipe is parented to ch's
        // parent at a fixed offset, so ch must have been found.
        if (mi.ItemName == "tobacco")
        {
            Smoke += 10f;

            if(localPipe == null)
            {
                localPipe = Instantiate(Pipe, ch.transform.parent.transform.position + new Vector3(-.33f, -.42f, .01f), ch.transform.rotation);
                localPipe.transform.parent = ch.transform.parent;
            }
            

            mi.quantity = mi.quantity - 1;
            consumed = true;
        }

        // Applied before the loop whenever energy has room. Random.Range(0,100) % 11 is 0 for 10
        // of its 100 values (0, 11, ..., 99), so there is a 10% chance of 250 damage; otherwise
        // the damage is half of maxhp minus 5.
        if (mi.ItemName == "mushroomdeathcap" && el.MaxEnergy > el.currentE)
        {
            if(UnityEngine.Random.Range(0, 100) % 11 == 0)
                sh.DealDamage(250f, true);
            else
                sh.DealDamage(((sh.maxhp / 2) - 5), true);
        }

        // Makes at most min(count, 10) passes, each using at most one unit. A stack that is used
        // up is reset to "empty" only when a further pass starts; for example tobacco with
        // quantity 1 reaches 0 before pass 0 and is cleared there.
        for (int z = 0; z < count && z < 10; z++)
        {

            if (mi.quantity <= 0)
            {
                mi.ItemName = "empty";
                mi.quantity = 0;
                break;
            }

            for (int i = 0; i < edibleList.Length; i++)
            {
                if (mi.ItemName == (edibleList[i].Name))
                {
                    // Drinks add alcohol only while hp or energy has more than 2 points of room;
                    // the 175 threshold is tested after the addition.
                    if (edibleList[i].Alcohol > 0f && (sh.maxhp > (sh.hp + 2f) || el.MaxEnergy > (el.currentE + 2f)))
                    {
                        var r = UnityEngine.Random.Range(0, 100);

                        alcLevel += edibleList[i].Alcohol;
                        statusName = edibleList[i].Name;

                        // Above 175 every drink costs MaxEnergy Alcohol/45 and adds Alcohol/480 to
                        // lossRate; for gin (25) that is about 0.56 and 0.052.
                        if(alcLevel > 175f)
                        {
                            el.MaxEnergy -= (edibleList[i].Alcohol/45f);
                            el.lossRate += edibleList[i].Alcohol/480f;
                        }
                        else
                        {
                            // r % 21 == 0 for 5 of the 100 values (a 5% chance) and r % 27 == 0
                            // for 4 of them; both use the same r, so r = 0 triggers both.
                            if(r % 21 == 0)
                                el.MaxEnergy -= (edibleList[i].Alcohol/80f);

                            if (r % 27 == 0)
                                el.lossRate += edibleList[i].Alcohol / 420f;
                        }
                        
                        // Uses a 0.1 offset, while the tmk cycle in Update uses 0.01.
                        alc.Ycord = 0.1f + (-alcCord + alcCord *(alcLevel/250f));
                    }
                    // Eating needs more than 2 points of room in hp or energy, unless the item
                    // carries Order or Chaos, so vases are used even at full stats.
                    if (sh.maxhp > (sh.hp + 2f) || el.MaxEnergy > (el.currentE + 2f) || edibleList[i].Chaos != 0 || edibleList[i].Order != 0)
                    {
                        // One-stat items are used only while their stat is below its maximum;
                        // items that affect both are used without a further check.
                        if (edibleList[i].health == 0) //Only affects Energy
                        {
                            if (el.MaxEnergy > el.currentE )
                            {
                                sh.Heal(edibleList[i].health);
                                el.Add(edibleList[i].energy);
                                Order += edibleList[i].Order;
                                Chaos += edibleList[i].Chaos;
                                mi.quantity = mi.quantity - 1;
                                consumed = true;
                            }
                        }
                        else if (edibleList[i].energy == 0) //Only affects Health
                        {
                            if (sh.maxhp > sh.hp )
                            {
                                sh.Heal(edibleList[i].health);
                                el.Add(edibleList[i].energy);
                                Order += edibleList[i].Order;
                                Chaos += edibleList[i].Chaos;
                                mi.quantity = mi.quantity - 1;
                                consumed = true;
                            }
                        }
                        else //affects both
                        {
                            sh.Heal(edibleList[i].health);
                            el.Add(edibleList[i].energy);
                            Order += edibleList[i].Order;
                            Chaos += edibleList[i].Chaos;
                            mi.quantity = mi.quantity - 1;
                            consumed = true;
                        }

                    }
                    // Stops the search at the first name match.
                    break;

                }
            }
        }
         
        // Called whether or not anything was consumed.
        mi.Reset();
        return consumed;
    }

    /// <summary>
    /// Captures the cursor item only while something is held, and creates the stat popup once as a
    /// child at a fixed local offset.
    /// </summary>
    private void OnMouseEnter()
    {
        if(mi == null)
            mi = GameObject.FindObjectOfType<MouseItem>();
        mouseOver = true;
        if (mi.ItemName != "empty")
        {
            mi.capture = true;
        }

        if(statObj == null)
        {
            statObj = Instantiate(ShowStat, new Vector3(0, 0, 0), ShowStat.transform.rotation);
            statObj.transform.parent = transform;
            statObj.transform.localPosition = new Vector3(-.85f, -1.6f, 0);
        }
    }

    /// <summary>
    /// Cost = (V*V*BaseXp + (V-1)*BaseXp*ExperienceMultiply) * 1.2, truncated. With BaseXp 100 and
    /// .1, level 1 costs 120 and level 2 costs (400 + 10) * 1.2 = 492. It returns -1 when no name
    /// matches.
    /// </summary>
    public int CalcXp(string lvlName)
    {
        if(Levels != null)
        {
            for(int i = 0; i < Levels.Length; i++)
            {
                if(lvlName == Levels[i].LvlName)
                {
                    return (int)(((Levels[i].Value * Levels[i].Value) * Levels[i].BaseXp + ((Levels[i].Value - 1) * (Levels[i].BaseXp * Levels[i].ExperienceMultiply))) * 1.2f);
                }
            }
        }
        return -1;
    }
    public int GetLevel(string lvlName)
    {
        if (Levels != null)
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                if (lvlName == Levels[i].LvlName)
                {
                    return Levels[i].Value;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// An unknown trait gives a cost of -1, which passes the xp test, but no entry matches, so it
    /// returns false. A trait already at MaxValue also returns false without spending xp.
    /// </summary>
    public bool LevelUpTrait(string trait)
    {
        int cost = CalcXp(trait);
        if(cost <= xp)
        {
            if (Levels != null)
            {
                for (int i = 0; i < Levels.Length; i++)
                {
                    if (trait == Levels[i].LvlName)
                    {
                        if(Levels[i].Value < Levels[i].MaxValue)
                        { 
                            xp -= cost;
                            Levels[i].Value += 1;
                            // Movement scales two components from the new level, for example level
                            // 3 gives boosts of .3 and .15.
                            if(trait == "movement")
                            {
                                var f = FindObjectOfType<MoveBlockScene>();
                                f.boost = ((float)Levels[i].Value / 10);
                                var r = FindObjectOfType<RotateAround>();
                                r.boost = ((float)Levels[i].Value / 20);
                            }
                            
                            // CalcXp is called after the increment, so the text shows the cost of
                            // the next level.
                            GameObject.Find("InfoText").GetComponent<InfoText>().SetText("Level Up: " + CalcXp(trait));
                            return true;
                        }
                    }
                }
            }
        }
        return false;
        
    }
    private void OnMouseUp()
    {
       
        
    }

    GameObject statObj;
    /// <summary>
    /// Releases capture only if the hand is empty, and removes the popup.
    /// </summary>
    private void OnMouseExit()
    {
        mouseOver = false;
        if (mi.ItemName == "empty")
        {
            mi.capture = false;
        }

        if(statObj != null)
        {
            Destroy(statObj);
        }
    }

    /// <summary>
    /// Adds energy through el and triggers sh.LightUp.
    /// </summary>
    public void Enlighten(float en)
    {
        el.Add(en);
        sh.LightUp();
    }

}
