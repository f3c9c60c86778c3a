/*
 * Turns items held on the mouse into fuel. Releasing the mouse button over the temple calls Gift,
 * which prices the held item by its ingredient's Value times quantity. On a match the fuel is
 * added, and order or chaos temples copy the truncated total into Consume. Every 1.25 s tick burns
 * 0.1 fuel while lit and switches the light and sprite off once fuel reaches zero. An unmatched
 * item is dropped and a bubble lists the accepted Ingredients.
 */
using UnityEngine;

public class Temple : MonoBehaviour
{
    public string[] Ingredients;
    public float[] Value;
    public Sprite Change;
    public float fuel;
    public bool light;
    public string TempleName="";
    private CustomText.TimeKeeper tmk=new CustomText.TimeKeeper();
    private MouseItem mi;
    private Sprite orgn;
    private bool local;
    // Start is called before the first frame update
    void Start()
    {
        orgn = gameObject.GetComponent<SpriteRenderer>().sprite;
        mi = FindObjectOfType<MouseItem>();
    }

    private void OnMouseOver()
    {
        local = true;
        mi.capture = true;
    }

    private void OnMouseExit()
    {
        local = false;
        mi.capture = true;
    }

    /// <summary>
    /// Ingredients and Value are parallel arrays, and the first matching name wins. A Value of 2
    /// with 3 items held returns 6. The held item is reset in both outcomes, so a wrong item is
    /// lost rather than kept.
    /// </summary>
    private float Gift()
    {
        for (int i = 0; i < Ingredients.Length; i++)
        {
            if (mi.ItemName == Ingredients[i])
            {
                float f = Value[i]*mi.quantity;
                mi.quantity = 0;
                mi.Reset();
                return f;
            }
        }
        mi.Reset();
        return 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            // Lighting happens only on the transition, so the light and sprite are set once and
            // not on every tick.
            if (fuel > 0 && !light)
            {
                light = true;
                transform.Find("Light").GetComponent<Light>().intensity = 1.5f;
                gameObject.GetComponent<SpriteRenderer>().sprite = Change;
            }
            if (fuel <= 0)
            {
                light = false;
                transform.Find("Light").GetComponent<Light>().intensity = 0;
                gameObject.GetComponent<SpriteRenderer>().sprite = orgn;
            }
            else
            {
                // Fuel of 1 lasts about ten ticks, roughly 12.5 seconds. Because of float rounding
                // it can end just above or below zero before the light goes off.
                fuel -= 0.1f;
            }
            tmk.Start(1.25f);
        }
        if (local && Input.GetMouseButtonUp(0))
        {
            float result = Gift();
            // A zero result covers both an unmatched item and a zero quantity, and either one
            // shows the ingredient bubble.
            if (result != 0)
            {
                fuel += result;
                if (TempleName == "order")
                {
                    // The cast truncates, so 6.9 fuel is reported as 6. Consume is updated only
                    // when fuel is added, not as it burns.
                    FindObjectOfType<Consume>().Order = (int)fuel;
                }
                if (TempleName == "chaos")
                {
                    FindObjectOfType<Consume>().Chaos = (int)fuel;
                }
                tmk.Start(1.25f);
            } else
            {
                FindObjectOfType<notifyMessage>().CreateBubble(Ingredients,true);
            }
        }
    }
}
