using UnityEngine;

// one buy or sell row of the trade menu (tradeMenu b1..b4, s1..s4)
public class SaleItem : MonoBehaviour
{
    public bool buy;
    public int maxQ;
    public string item;
    public int costG;
    public int costS;
    public int costC;

    // show the item, its price and how many the merchant has or wants
    public void adjust()
    {
        GameItem gi = FindObjectOfType<ItemLibrary>().GetItemByName(item);
        if (gi != null)
        {
            Sprite itemImg = gi.MagneticImage;
            if (itemImg == null)
            {
                itemImg = gi.InventoryImage;
            }
            Color color = new Color(1, 1, 1);
            if (gi.ColorOver) color = gi.Color;
            SpriteRenderer sr = transform.Find("image").GetComponent<SpriteRenderer>();
            sr.sprite = itemImg;
            sr.color = color;
        }
        transform.Find("gold").GetComponent<CustomText>().Text = costG.ToString();
        transform.Find("silver").GetComponent<CustomText>().Text = costS.ToString();
        transform.Find("copper").GetComponent<CustomText>().Text = costC.ToString();
        transform.Find("qty").GetComponent<CustomText>().Text = maxQ.ToString();
    }

    // redraw the row's texts
    public void Reset()
    {
        foreach (CustomText ct in gameObject.GetComponentsInChildren<CustomText>())
        {
            ct.Reset();
        }
    }

    // the row's button was clicked: trade one
    public void BuySell()
    {
        if (buy)
        {
            FindObjectOfType<tradeMenu>().Buy(item, 1);
        }
        else
        {
            FindObjectOfType<tradeMenu>().Sell(item, 1);
        }
    }
}
