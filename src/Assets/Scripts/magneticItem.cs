/*
 * Pulls the item toward Body once it is within Dist; at under 0.2 units it adds each ItemName with
 * its quantity to the inventory, then grants xp and destroys itself.
 */
using UnityEngine;

public class magneticItem : MonoBehaviour
{
    public float Dist = 7;
    public string[] ItemName;
    public int[] quantity;
    public int xp;
    private GameObject body;
    private InventorySquares inventory;
    private Consume consume;
    private int added;
    void Start(){
        body = GameObject.Find("Body");
        inventory = FindObjectOfType<InventorySquares>();
        consume = FindObjectOfType<Consume>();
    }
    void Update(){
        if(Vector3.Distance(transform.position, body.transform.position) < Dist){
            transform.position = Vector3.Lerp(transform.position, body.transform.position, 7.5f * Time.deltaTime);
            if(Vector3.Distance(transform.position, body.transform.position) < 0.2f){
                // added keeps count of how many entries were accepted, so when AddItem refuses
                // one, the next frame retries from there without adding the earlier ones twice.
                for(int i = added; i < ItemName.Length; i++){
                    if(!inventory.AddItem(ItemName[i], quantity[i], true, false)){
                        return;
                    }
                    added = i + 1;
                }
                consume.AddXP(xp);
                Destroy(gameObject);
            }
        }
    }
}
