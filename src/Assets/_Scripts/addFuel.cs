/*
 * Accepts fuel released from the mouse-held item over this object. Each unit adds 10 to fuel and
 * updates the linked rocket's UsableItem. The heartLevel bar on the bluewave child shows the
 * level.
 */
using UnityEngine;

public class addFuel : MonoBehaviour {

	MouseItem mi;
	bool mouseOver;
	public int fuel;
	heartLevel hl;
	public GameObject rocket;

	void Start () {
		mi = GameObject.FindObjectOfType<MouseItem>();
		hl = gameObject.transform.Find("bluewave").GetComponent<heartLevel>();
	}

	/// <summary>
	/// Looks up the bar again, so this works even if called before Start has run.
	/// </summary>
	public void SetRocket(GameObject g)
    {
		hl = gameObject.transform.Find("bluewave").GetComponent<heartLevel>();
		rocket = g;
		UsableItem rocketItem = rocket.GetComponentInChildren<UsableItem>();
		if(rocketItem != null)
        {
			fuel = rocketItem.fuel;
			if (fuel != 0)
			{
				hl.SetStaticHealth(fuel);
			}
		}
	}

	void Update () {

		if(Input.GetMouseButtonUp(0))
        {
			if(mouseOver)
            {
				if (mi.ItemName == "fuel") {
					fuel += mi.quantity * 10;
					if(rocket != null)
                    {
						//Set Fuel to Fuel Level
						UsableItem rocketItem = rocket.GetComponentInChildren<UsableItem>();
						if(rocketItem != null)
                        {
							// The rocket receives the sum computed here. The local field is then
							// replaced by the bar's cHealth, so the two can differ if SetHealth
							// adjusts the value.
							rocketItem.fuel = fuel;
                        }
					}
					hl.SetHealth(mi.quantity * 10);
					fuel = (int)hl.cHealth;
					mi.quantity = 0;
				}
				// Any item released over the panel is reset, fuel or not.
				mi.Reset();
			}
        }
    }

	private void OnMouseOver()
	{
		mi.capture = true;
		mouseOver = true;
    }

	private void OnMouseExit()
	{
		mi.capture = false;
		mouseOver = false;
	}
}
