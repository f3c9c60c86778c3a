/*
 * Drains energy on a timer and shows it as the sprite's alpha. Every 0.6 seconds, the first after
 * 0.5, upd spends lossRate unless Consume's Order is above zero, then clamps at zero. While energy
 * is empty it deals lossRate, rounded to two places, as damage through shotHit and starts the
 * blinker once. The blinker stops when energy returns.
 */
using UnityEngine;

public class energyLevel : MonoBehaviour
{
    public float MaxEnergy = 200.0f;
    public float currentE = 200.0f;
    public float lossRate = 0.3f;
    private bool blinking = false;
    private CustomText.TimeKeeper tm = new CustomText.TimeKeeper();
    Consume consume;
    shotHit hl;
    blink blinker;
    // Start is called before the first frame update
    void Start()
    {
        consume = FindObjectOfType<Consume>();
        hl = this.gameObject.transform.parent.gameObject.GetComponentInChildren<shotHit>();
        blinker = this.gameObject.GetComponentInChildren<blink>();
        tm.Start(0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tm.CheckStatus())
        {
            upd();
            tm.Start(0.6f);
        }
    }

    public void Add(float e)
    {
        // Adding past MaxEnergy caps at MaxEnergy.
        if (currentE + e < MaxEnergy)
        {
            currentE += e;
        }
        else
        {
            currentE = MaxEnergy;
        }
    }

    public void Spend(float e)
    {
        if (consume.Order <= 0)
        {
            currentE -= e;
        }
    }

    public void upd()
    {
        Spend(lossRate);

        if (currentE < 0)
        {
            currentE = 0;
        }

        if (currentE == 0)
        {
            hl.DealDamage((float)System.Math.Round(lossRate, 2), false);
            if (!blinking)
            {
                blinker.blinkLetter();
                blinking = true;
            }
        }
        else
        {
            if (blinking)
            {
                blinker.Stop();
                blinking = false;
            }
        }

        // With the defaults, a full 200 lasts about 667 ticks, roughly 400 seconds. At 100 energy
        // the alpha is 0.5.
        float fraction = currentE / MaxEnergy;

        Color c = this.gameObject.GetComponent<SpriteRenderer>().color;

        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, fraction);

    }
}
