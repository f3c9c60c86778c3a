using System.Collections.Generic;
using UnityEngine;

public class JunkyardDefault : MonoBehaviour
{
	public InventorySquares DefaultInventory;
	public List<string> items;
	public List<int> amount;
	CustomText.TimeKeeper tm;
	bool given = false;
    // Start is called before the first frame update
    void Start()
    {
    	DefaultInventory = FindObjectOfType<InventorySquares> ();
    	tm = new CustomText.TimeKeeper();
    	tm.Start(1);
    }

    // Update is called once per frame
    void Update()
    {
    	// After a one-second delay, gives every listed item exactly once. The amount list needs an
    	// entry for every index of items.
    	if (tm.CheckStatus() && !given) {
    		for (int i = 0; i < items.Count; i++) {
		    	DefaultInventory.AddItem (items [i], amount[i],true,true);
		    }
		    given = true;
    	}
    }
}
