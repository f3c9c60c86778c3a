/*
 * Drives one node of a research tree. Start wires up the four BranchTransition children, the name
 * label, the check box and the research child. It then moves the node to z 25 and makes all its
 * sprites visible only inside a mask. Progress accumulates totalProg and fills the branches in
 * stages until a total of 25 completes the tech. Update re-checks requiredTech every half second
 * and shows the node at its original local position only while all of them are researched.
 */
using UnityEngine;
using UnityEngine.UI;

public class TechProgress : MonoBehaviour {
    CustomText customText;
    public string TechName = "";

    BranchTransition left;
    BranchTransition right;
    BranchTransition top;
    BranchTransition bot;
    researchStatus research;

    CheckBox checkBox;

    public float totalProg;

    public string[] items;
    public float[] values;

    public string[] requiredTech;

    float last;

    private CustomText.TimeKeeper tkm = new CustomText.TimeKeeper();
    int frames = 0;
    void Start() {
        left = transform.Find("Left")
                                            .GetComponentInChildren<BranchTransition>();
        right = transform.Find("Right")
                                            .GetComponentInChildren<BranchTransition>();
        top = transform.Find("Top")
                                            .GetComponent<BranchTransition>();
        bot = transform.Find("Bottom")
                                            .GetComponent<BranchTransition>();
        customText = transform.Find("OnlyText")
                                            .GetComponent<CustomText>();
        customText.Text = TechName;
        customText.Reset();

        checkBox = gameObject.GetComponentInChildren<CheckBox>();

        //For researches
        transform.Find("research")
                .GetComponent<Research>().Items = items;
        // The research child receives the same items and values arrays that were set on this node.
        transform.Find("research")
                            .GetComponent<Research>().values = values;
        research = GameObject.Find("ScienceMenu").GetComponent<researchStatus>();

        // org keeps the laid-out local position, and hidden is the same point moved to z 25;
        // Update switches between the two.
        hidden = transform.localPosition;
        org = transform.localPosition;

        hidden.z = 25.0f;

        tkm.Start(Random.Range(0.1f, 0.3f));

        transform.localPosition = hidden;

        SpriteRenderer[] allRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in allRenderers) {
            sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        }
    }
    /// <summary>
    /// Adds amount to totalProg, or overwrites it when set is true, then maps the total onto the
    /// branch sprites in five-point bands. Left fills 0–15, top and bottom lag by 5, and right lags
    /// by 10. For example, totalProg 12 gives left 12, top and bottom 7, and right 2.
    /// </summary>
    public void Progress(float amount, bool anounce=true, bool set=false) {
        if (set == false) { totalProg += amount; }
        else {  totalProg = amount; }

        if (totalProg <= 5) {
            left.SetSprite((int)totalProg);
            top.SetSprite(0);
            bot.SetSprite(0);
            right.SetSprite(0);
        }
        else if (totalProg <= 10) {
            left.SetSprite((int)totalProg);
            top.SetSprite((int)totalProg - 5);
            bot.SetSprite((int)totalProg - 5);
            right.SetSprite(0);
        }
        else if (totalProg <= 15) {
            left.SetSprite((int)totalProg);
            top.SetSprite((int)totalProg - 5);
            bot.SetSprite((int)totalProg - 5);
            right.SetSprite((int)totalProg - 10);
        } else if (totalProg <= 20) {
            left.SetSprite(15);
            top.SetSprite((int)totalProg - 5);
            bot.SetSprite((int)totalProg - 5);
            right.SetSprite((int)totalProg - 10);
        } else if (totalProg <= 25) {
            left.SetSprite(15);
            top.SetSprite(15);
            bot.SetSprite(15);
            right.SetSprite((int)totalProg - 10);
        }
        // Totals above 25 match none of the bands above, so this block alone sets every branch to
        // 15. It runs on every call at 25 or more, re-checking the box and re-recording TechName;
        // passing anounce as false suppresses the message.
        if (totalProg >= 25) {
            checkBox.CheckSet(true);
            research.SetResearch(TechName);
            if (anounce) {
                FindObjectOfType<notifyMessage>().CreateMessage("Completed Research!", 0);
            }
            left.SetSprite(15);
            top.SetSprite(15);
            bot.SetSprite(15);
            right.SetSprite(15);
        }
    }
    /// <summary>
    /// Returns true only if researchStatus reports every requiredTech entry, so an empty list
    /// passes. ScienceMenu is looked up again on each call.
    /// </summary>
    public bool meetsReq(){
        bool met = true;
        researchStatus research = GameObject.Find("ScienceMenu").GetComponent<researchStatus>();
        for (int i = 0; i < requiredTech.Length; i++) {
            met = research.CheckResearch(requiredTech[i]);
            if (!met) {
                //Theres a missing reqtech
                return false;
            }
        }
        return met;
    }
    private Vector3 hidden;
    private Vector3 org;
    // Update is called once per frame
    void Update() {
        // On the frame after frames passes 20, the mask setting is applied once more to every
        // child sprite renderer. frames then jumps to 5555 so this block does not run again.
        if (frames > 20 && frames < 500) {
            SpriteRenderer[] allRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sr in allRenderers) {
                sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }
            frames = 5555;
        }
        else { frames++; }

        // The first check comes a random 0.1–0.3 s after Start, so nodes do not all toggle on the
        // same frame; later checks come every 0.5 s.
        if (tkm.CheckStatus()) {
            if (meetsReq()) {
                transform.localPosition = org;
            }
            else {
                transform.localPosition = hidden;
            }
            tkm.Start(0.5f);
        }
    }


}
