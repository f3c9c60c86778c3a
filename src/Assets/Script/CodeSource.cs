using UnityEngine;

/// <summary>
/// Central lookup for shared scene components. Each getter searches the scene again whenever its
/// cached field is null, for example before Start has run or after the found object was destroyed.
/// </summary>
public class CodeSource : MonoBehaviour
{
	public InventorySquares inventory;
	public MouseItem mi;
	public ItemLibrary Library;
    public Consume csm;
    // Start is called before the first frame update
    void Start()
    {
    	//Creates vars to represent code source within script
    	inventory = FindObjectOfType<InventorySquares> ();
    	mi = FindObjectOfType<MouseItem>();
    	Library = FindObjectOfType<ItemLibrary> ();
        csm = FindObjectOfType<Consume>();
    }

    public InventorySquares GetInv(){
    	//Get Inventory Code Source 
    	if(inventory == null){
    		inventory = FindObjectOfType<InventorySquares> ();
    	}
    	return inventory;
    }

    public MouseItem GetMi(){
    	//Get Mouse Item Code Source 
    	if(mi == null){
    		mi = FindObjectOfType<MouseItem>();
    	}
    	return mi;
    }

    public Consume GetConsume(){
    	//Get Comsume project (for items user using)
        if(csm == null){
            csm = FindObjectOfType<Consume>();
        }
        return csm;
    }

    public ItemLibrary GetItems(){
    	//Get Item Library 
    	if(Library == null){
    		Library = FindObjectOfType<ItemLibrary>();
    	}
    	return Library;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
