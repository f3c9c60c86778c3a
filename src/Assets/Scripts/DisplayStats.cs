/*
 * Mirrors Consume's Order, Chaos and xp into a CustomText child named "stat". It first waits half
 * a second, then polls every 1.5 seconds, and rewrites the text only when one of the three values
 * has changed since the last write.
 */
using UnityEngine;

public class DisplayStats : MonoBehaviour
{
    Consume consume; 
    CustomText ctOrder;
    /// <summary>
    /// The values last written, compared on each poll to skip rewrites that change nothing.
    /// </summary>
    int lastO,lastC, lastX;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
      consume = GameObject.FindObjectOfType<Consume>();
      ctOrder = this.transform.Find("stat").GetComponent<CustomText>();
      lastC = consume.Chaos;
      lastO = consume.Order;
      lastX = consume.xp;
      ctOrder.Text =("Order:  " + consume.Order.ToString() + "|Chaos:  " +consume.Chaos.ToString() + "|XP:     " + consume.xp.ToString());
      // Reset follows each Text assignment in this class.
      ctOrder.Reset();
      tmk.Start(0.5f);
    }
    // Update is called once per frame
    void Update()
    {
        if(tmk.CheckStatus()){
            if(consume.Chaos != lastC || consume.Order != lastO || consume.xp != lastX){
                lastC = consume.Chaos;
                lastO = consume.Order;
                lastX = consume.xp;
                ctOrder.Text =("Order:  " + consume.Order.ToString() + "|Chaos:  " +consume.Chaos.ToString() + "|XP:     " + consume.xp.ToString());
                ctOrder.Reset();
             
            }
            // Restarted on every poll, whether or not the text changed.
            tmk.Start(1.5f);
        }
        
    }
}
