using UnityEngine;

// entry of the barrel menu - hands out what the barrel has brewed
public class ProductionItem : MonoBehaviour
{
    // building this entry works on (set by UsableItem)
    public ProductionBuilding prodBld;

    void OnMouseDown()
    {
        if (prodBld != null && prodBld.curHarvest > 0){
            // brewed units drop at the barrel
            InventorySquares inv = GameObject.Find("container").GetComponent<InventorySquares>();
            Instantiate(inv.GetMagneticItem(Brew(prodBld.first), prodBld.curHarvest), prodBld.transform.position, prodBld.transform.rotation);

            prodBld.maxHarvest -= prodBld.curHarvest;
            prodBld.curHarvest = 0;

            // empty barrel takes a new brew
            if (prodBld.maxHarvest <= 0){
                prodBld.first = "";
            }
        }
    }

    // what each ingredient brews into
    private string Brew(string ing)
    {
        if (ing == "juniperberry") { return "gin"; }
        else if (ing == "wheat") { return "beer"; }
        else if (ing == "corn") { return "vodka"; }
        else if (ing == "agaveleaf") { return "tequila"; }
        return ing;
    }
}
