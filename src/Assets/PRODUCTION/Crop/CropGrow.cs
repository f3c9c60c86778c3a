/*
 * Drives one crop tile's growth with three timers: a random startup delay (tmkbg), a growth tick
 * (tmk) and a collider re-enable delay (tmkEn). After the startup delay, Update either resumes
 * existing growth through Reset or, when crnt is zero, starts the tick. Each tick then advances
 * crnt and picks a sprite proportional to crnt/max, with the last sprite held for the ripe state.
 * Hovering with an empty hand disables the collider for a while, and releasing a mouse button over
 * corn or wheat while holding fish spends one fish to add 2 growth.
 */
using UnityEngine;

public class CropGrow : MonoBehaviour
{
    public Sprite[] sprites;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkEn = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkbg = new CustomText.TimeKeeper();

    public float max = 10;
    /// <summary>
    /// maxSet, crnSet and tmint keep the inspector values so that Reset can restore max and
    /// timeInterval.
    /// </summary>
    float maxSet;
    public float crnt = 0;
    float crnSet;
    public float timeInterval = 0.1f;
    float tmint;
    bool mouseOver = false;
    public string CropName = "empty";
    MouseItem mi;

    public float PolinationBonus = 0;
    public bool polinated = false;
    public bool floweringPlant = false;
    bool begining = false;
    // Start is called before the first frame update
    void Start()
    {
        maxSet = max;
        tmint = timeInterval;
        tmkEn.Stop();
        // Gives each crop its own random startup delay before the one-time startup check runs.
        tmkbg.Start(Random.Range(0.1f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
        if (!begining)
        {
            if (tmkbg.CheckStatus())
            {
                mi = GameObject.Find("CodeSource").GetComponent<CodeSource>().GetMi();
                // Only non-flowering crops with some growth restart through Reset when the hand is
                // empty; a crop at zero just starts the tick, and any other crop waits with no
                // tick running.
                if (!floweringPlant && (mi.ItemName == "empty" && crnt != 0))
                {
                    maxSet = max;
                    crnSet = crnt;
                    tmint = timeInterval;
                    Reset(Random.Range(0.1f, 0.5f), crnSet);
                }else if(crnt == 0)
                {
                    tmk.Start(Random.Range(0.1f, 0.5f));
                }
                begining = true;
            }
        }
        else
        {
            tmkbg.Stop();
            if (!floweringPlant && tmk.CheckStatus())
            {
                crnt += timeInterval + PolinationBonus;
                // Scales crnt/max to the sprite count but caps the index at Length-2, which keeps
                // the final sprite for crnt >= max; with 4 sprites, crnt 9 and max 10, (int)3.6 =
                // 3 is capped to 2.
                int i = (int)((crnt / max) * sprites.Length);
                if(i > sprites.Length - 2)
                {
                    i = sprites.Length - 2;
                }
                if(i < 0)
                {
                    i = 0;
                }
                // Once ripe, the tick stops and growth halts until Reset restarts tmk; otherwise
                // the next tick comes 10 s later.
                if (crnt >= max)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = sprites[sprites.Length - 1];
                    tmk.Stop();
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = sprites[i];
                    tmk.Start(10f);
                }
            }

            // Re-enables the collider 0.1 s after the mouse leaves, undoing the disable done in
            // OnMouseOver.
            if (tmkEn.CheckStatus())
            {
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                if(box != null)
                {
                    box.enabled = true;
                }
                tmkEn.Stop();
            }


            if (mouseOver)
            {
                if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                {
                    if(CropName == "corn" || CropName == "wheat")
                    {
                        
                        // If mi is still unset, this release only fetches it and has no other
                        // effect.
                        if(mi == null)
                        {
                            mi = FindObjectOfType<MouseItem>();
                            return;
                        }
                        mouseOver = false;
                        if (mi.ItemName.Contains("fish"))
                        {

                            // Fish are accepted only while crnt+2 stays below max, so fertilizing
                            // never brings crnt to max by itself.
                            if (crnt + 2 < max)
                            {
                                mi.quantity -= 1;
                                crnt = crnt + 2f;
                                mi.Reset();
                                FindObjectOfType<notifyMessage>().CreateMessage("Crop Growth Increased! ", 0f);
                            }
                            else
                            {
                                FindObjectOfType<notifyMessage>().CreateMessage("At Max Fertilization! ", 0f);
                            }
                        }
                    }
                }
            }
        }
    }

    private void OnMouseUp()
    {
    }

    private void OnMouseOver()
    {
        if(mi == null)
        {
            mi = GameObject.Find("CodeSource").GetComponent<CodeSource>().GetMi();
        }
        mouseOver = true;
       
        // Hovering an unripe crop with an empty hand clears mouseOver and disables the collider
        // until tmkEn turns it back on.
        if (mi.ItemName == "empty" && crnt < max)
        {
            mouseOver = false;
            BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
            if (box != null)
            {
                box.enabled = false;
            }
        }
    }
    private void OnMouseExit()
    {
        
        if (mi == null)
        {
            mi = GameObject.Find("CodeSource").GetComponent<CodeSource>().GetMi();
        }
        mouseOver = false;
        
        tmkEn.Start(0.1f);
    }

    /// <summary>
    /// Restores max and timeInterval from the saved values, sets growth to grow, clears the sprite
    /// and schedules the first tick after tm seconds; flowering plants are left unchanged.
    /// </summary>
    public void Reset(float tm, float grow = 0)
    {
       
        if (!floweringPlant)
        {
            max = maxSet;
            crnt = grow;
            timeInterval = tmint;
            PolinationBonus = 0;
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
            tmk.Start(tm);
            Debug.Log("Reste");
        }
    }
}
