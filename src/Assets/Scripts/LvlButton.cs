/*
 * Upgrades a named trait through Consume when clicked and shows its level from Consume.GetLevel in
 * the child "lvl" label. Levels above 9 move the label left. Hovering swaps in the Highlight
 * sprite and puts the CalcXp value into DisplayInfo.
 */
using UnityEngine;

public class LvlButton : MonoBehaviour
{
    public Sprite Highlight;
    private Sprite orgn;
    private SpriteRenderer spdr;
    public string LvlName = "";
    private CustomText ct;
    Consume cnsm;

    void Start()
    {
        cnsm = FindObjectOfType<Consume>();

        spdr = gameObject.GetComponent<SpriteRenderer>();
        orgn = spdr.sprite;
        ct = transform.Find("lvl").GetComponent<CustomText>();
        int lvl = cnsm.GetLevel(LvlName);
        if (lvl > 9) {
            ct.transform.localPosition = new Vector3(-36.0f, 0.45f, -0.2f);
          
        }
        ct.Text = lvl.ToString();
        ct.Reset();
    }

    private void OnMouseEnter()
    {
        int xp = cnsm.CalcXp( LvlName );
        gameObject.GetComponent<DisplayInfo>().text = "Level Up: " + xp.ToString(); 
        spdr.sprite = Highlight;
    }

    private void OnMouseExit()
    {
        spdr.sprite = orgn;
    }
    void OnMouseDown()
    {
        // On success, "health" raises maxhp by 1/25 (100 becomes 104), and "energy" raises
        // MaxEnergy by 4% and cuts lossRate by 10% (0.5 becomes 0.45).
        if (cnsm.LevelUpTrait(LvlName)) {
            if (LvlName == "health") {
                shotHit health = FindObjectOfType<shotHit>();
                health.maxhp += health.maxhp/25.0f;

            }
            if (LvlName == "energy") {
                energyLevel energy = FindObjectOfType<energyLevel>();
                energy.MaxEnergy += energy.MaxEnergy / 25.0f;
                energy.lossRate -= energy.lossRate/10;
            }
            gameObject.GetComponent<AudioSource>().Play();
        }
        // The label is refreshed whether or not the level-up succeeded.
        int lvl = cnsm.GetLevel(LvlName);
        if(lvl > 9) {
            ct.transform.localPosition = new Vector3(-36.0f, 0.45f, -0.2f);

        }
        ct.Text = lvl.ToString();
        ct.Reset();
      
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
