using UnityEngine;

public class addFuel : MonoBehaviour {

	MouseItem mi;
	bool local;
	public int fuel;
	heartLevel hl;
	public GameObject rocket;

	void Start () {
		mi = GameObject.FindObjectOfType<MouseItem>();
		hl = gameObject.transform.Find("bluewave").GetComponent<heartLevel>();
	}

	public void SetRocket(GameObject g)
    {
		hl = gameObject.transform.Find("bluewave").GetComponent<heartLevel>();
		rocket = g;
		UsableItem g2 = rocket.GetComponentInChildren<UsableItem>();
		if(g2 != null)
        {
			fuel = g2.fuel;
			if (fuel != 0)
			{
				hl.SetStaticHealth(fuel);
			}
		}
	}

	void Update () {

		if(Input.GetMouseButtonUp(0))
        {
			if(local)
            {
				if (mi.ItemName == "fuel") {
					fuel += mi.quantity * 10;
					if(rocket != null)
                    {
						//Set Fuel to Fuel Level
						UsableItem g = rocket.GetComponentInChildren<UsableItem>();
						if(g != null)
                        {
							g.fuel = fuel;
                        }
					}
					hl.SetHealth(mi.quantity * 10);
					fuel = (int)hl.cHealth;
					mi.quantity = 0;
				}
				mi.Reset();
			}
        }
    }

	private void OnMouseOver()
	{
		mi.capture = true;
		local = true;
    }

	private void OnMouseExit()
	{
		mi.capture = false;
		local = false;
	}
}
