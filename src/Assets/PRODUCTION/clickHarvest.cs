/*
 * Turns a clicked object into pickups. When the mouse goes down within Dist of the Wheel object,
 * it spawns one magnetic item from the inventory for each ItemName/quantity pair and then destroys
 * itself.
 */
using UnityEngine;

public class clickHarvest : MonoBehaviour
{
    public float Dist = 1.6f;

    public string[] ItemName;
    /// <summary>
    /// Paired by index with ItemName; it must be at least as long as ItemName.
    /// </summary>
    public int[] quantity;

    InventorySquares inventory;
    // Start is called before the first frame update
    void Start()
    {
        inventory = GameObject.Find("container").GetComponent<InventorySquares>();
    }

    private void OnMouseDown()
    {
        if(Vector3.Distance(transform.position, GameObject.Find("Wheel").transform.position) < Dist)
        {
            for(int i = 0; i < ItemName.Length; i++)
            {
                Instantiate(inventory.GetMagneticItem(ItemName[i], quantity[i]), transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
