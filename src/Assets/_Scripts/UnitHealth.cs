/*
 * Tracks a unit's health and handles its death. DealDamage subtracts each hit, optionally spawning
 * a damage number, and calls Die at zero or below. Die runs its work only once: it spawns
 * configured drops, special-case drops and a burst effect. It then hands removal to a
 * ChaosCreature, SharkMovement or BatMove component if one exists, and destroys the object itself
 * except for creatures and sharks.
 */
using UnityEngine;

public class UnitHealth : MonoBehaviour {

    public bool displayDamage;
    public float maxHealth = 100;
    public float cHealth = 100;

    public GameObject DamageInd;
    public GameObject DestroyFab;

    public ItemDrop[] DropItems;

    bool dead;

    InventorySquares inv;

    void Start () {
        inv = FindObjectOfType<InventorySquares>();
    }

    public void DealDamage(float damage)
    {
        if (displayDamage)
        {
            GameObject g = Instantiate(DamageInd, transform.position + new Vector3(0, 0, -0.4f), transform.rotation);
            g.GetComponent<CustomText>().Text = damage.ToString();
            g.GetComponent<CustomText>().Reset();
        }

        cHealth -= damage;
        if(cHealth <= 0)
        {
            Die();
        }
    }
        

    public void dropItem()
    {
        if (DropItems != null && DropItems.Length != 0)
        {
            for (int i = 0; i < DropItems.Length; i++)
            {
                Vector3 p = new Vector3(0, 0, 0);
                GameObject newItem = null;

                // One magnetic item template is fetched per entry with quantity 1; each dropped
                // copy is a separate Instantiate of it.
                newItem = inv.GetMagneticItem(DropItems[i].ItemName, 1, DropItems[i].Experience);

                for (int j = 0; j < DropItems[i].Quantity; j++)
                {
                    // A chance not strictly between 0 and 1 skips the roll, and every copy drops.
                    if (DropItems[i].DropChance < 1 && DropItems[i].DropChance > 0)
                    {
                        int rollRange = 100000;
                        int roll = UnityEngine.Random.Range(1, rollRange);
                        // With DropChance 0.25 the threshold is 75000, so rolls 75001 to 99999
                        // pass, about 25% per copy.
                        if (roll > (rollRange - (rollRange * DropItems[i].DropChance)))
                        {
                            // Each successful copy raises the spawn point by 0.2, so three drops
                            // land 0.2, 0.4 and 0.6 above the unit.
                            p.y += 0.2f;
                            Instantiate(newItem, transform.position + p, newItem.transform.rotation);
                        }
                    }
                    else
                    {
                        p.y += 0.2f;
                        Instantiate(newItem, transform.position + p, newItem.transform.rotation);
                    }
                }
            }
        }
    }

    public void Die()
    {
        if(!dead)
        {
            dropItem();

            //Destroy FX (burst)
            if (DestroyFab != null)
            {
                Instantiate(DestroyFab, transform.position, transform.rotation);
            }

            if(gameObject.name.Contains("PirateGhost"))
            {
                //Drop Drops
                if (UnityEngine.Random.Range(0, 100) > 89)
                {
                    Instantiate(inv.GetMagneticItem("pistol", 1), transform.position, transform.rotation);
                }
                if (UnityEngine.Random.Range(0, 100) > 77)
                {
                    Instantiate(inv.GetMagneticItem("scroll", 1), transform.position, transform.rotation);
                } 
            }

            // ChaosCreature and SharkMovement objects are not destroyed here; their own Die or
            // FastDie takes over removal.
            ChaosCreature cc = gameObject.GetComponent<ChaosCreature>();
            if (cc != null)
            {
                cc.Die();
            }
            else
            {
                SharkMovement s = gameObject.GetComponent<SharkMovement>();
                if (s != null)
                {
                    Instantiate(inv.GetMagneticItem("sharkfin", 1), transform.position, transform.rotation);
                    s.FastDie();
                }
                else
                {
                    BatMove b = gameObject.GetComponent<BatMove>();
                    if (b != null)
                    {
                        b.Die();
                        // Rolls 93 to 99 out of 0 to 99 give a 7% scroll chance.
                        if (UnityEngine.Random.Range(0, 100) > 92)
                        {
                            Instantiate(inv.GetMagneticItem("scroll", 1), transform.position, transform.rotation);
                        }
                    }
                    Destroy(gameObject);
                }
            }

            // Later DealDamage calls that push health further below zero still reach Die, but do
            // nothing.
            dead = true;
        }
    }

	void Update () {
	}
}
