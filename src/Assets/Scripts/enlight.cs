/*
 * A short-lived effect that checks the point 4 units below itself on spawn. If roboProp is within
 * 5 units, it is enlightened by 50, and every ChaosCreature within 7 units dies. The timer then
 * fires twice. After 0.25 seconds it only sets the rotation to y 180 and arms die. After another
 * 0.2 seconds it clears the sprite, drops one random sky gem 3.25 units below and destroys itself.
 */
using UnityEngine;

public class enlight : MonoBehaviour
{
    ItemLibrary items;
    public GameObject Gem;
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private bool die;
    // Start is called before the first frame update
    void Start()
    {
        items = FindObjectOfType<ItemLibrary>();
        
        if(Vector3.Distance(GameObject.Find("roboProp").transform.position, this.transform.position - new Vector3(0,4,0)) < 5)
        {
            FindObjectOfType<Consume>().Enlighten(50);
        }
        ChaosCreature[] cc = FindObjectsOfType<ChaosCreature>();
        foreach(ChaosCreature c in cc)
        {
            if(Vector3.Distance(c.transform.position, this.transform.position - new Vector3(0,4,0)) < 7)
            {
                c.Die();
            }
        }

        tmk.Start(0.25f);
    }

    public void DropGem(string gem)
    {
        GameObject instance = Instantiate(Gem, this.transform.position + new Vector3(0,-3.25f,0), Gem.transform.rotation);

        clickHarvest ch = instance.GetComponent<clickHarvest>();

        GameItem gi = items.GetItemByName(gem);

        if(gi != null)
        {
            // The harvest item and tint are set only when the library knows the gem name.
            ch.ItemName[0] = gem;
            if (gi.ColorOver)
            {
                instance.GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().color = gi.Color;
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (die)
            {
                // Clearing the color makes the check below destroy the object in the same tick.
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

                string[] gems = {"blueskygem","greenskygem","yellowskygem", "whiteskygem","pinkskygem","redskygem","purpleskygem","blackskygem"}; 
                int g = Random.Range(0, gems.Length);

                DropGem(gems[g]);
            }
            if (this.gameObject.GetComponent<SpriteRenderer>().color == new Color(0, 0, 0, 0))
            {
                Destroy(this.gameObject);
            }
            this.transform.eulerAngles = new Vector3(0, 180, 0);


            tmk.Start(0.2f);
            die = true;
        }
    }
}
