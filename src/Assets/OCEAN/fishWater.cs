using UnityEngine;
using static CustomText;
using System.Linq;

public class fishWater : MonoBehaviour
{
    RotateAround r;
    string universal = "";
    MouseItem mi;
    equipInfo ei;
    Consume cnsm;
    bool right = true;
    bool trgr = false;

    TimeKeeper tmk = new TimeKeeper();
    bool hook = false;
    bool reeling = false;
    bool thisone = false;
    // Start is called before the first frame update
    void Start()
    {
        r = GameObject.Find("roboProp").GetComponent<RotateAround>();
        mi = FindObjectOfType<MouseItem>();
        ei = FindObjectOfType<equipInfo>();
        cnsm = FindObjectOfType<Consume>();
    }

    // Update is called once per frame
    void Update()
    {
		if (mi == null)
		{
			mi = FindObjectOfType<MouseItem>();
		}
		if (ei == null)
		{
			ei = FindObjectOfType<equipInfo>();
		}
        if(r == null)
        {
            r = GameObject.Find("roboProp").GetComponent<RotateAround>();
        }
        if (right)
        {
            universal = r.action;
        }
        else
        {
            universal = r.action2;
        }
        if (Input.GetMouseButtonDown(1))
        {
            Cancel();
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {


            if(universal == "waiting" || universal.Contains("fish"))
            {
                if(!mi.CheckForUI() && !mi.capture)
                {
                    if (mi.CheckForTagHit("water") || mi.CheckForTagHit("ocean") || mi.CheckForTagHit("pond"))
                    {

                        RaycastHit hit;
                        bool ok = false;
                        bool freshwatering = false;
                        if (Physics.Raycast(r.gameObject.transform.position +new Vector3(3.5f, 0, 0), Vector3.forward, out hit, 4.0f))
                        {
                            right = true;
                            if (ei.CanEquip("fish"))
                            {
                                Debug.Log(hit.transform.tag);
                                
                                if (hit.transform.tag == "water")
                                {
                                    ok= true;
                                    Debug.Log("water");
                                    freshwatering = true;
                                }
                                else if (hit.transform.tag == "ocean")
                                {
                                    ok = true;
                                    Debug.Log("ocean");
                                    freshwatering = false;
                                }
                                else if (hit.transform.tag == "pond")
                                {
                                    ok=true;
                                    Debug.Log("pond");
                                    freshwatering = false;
                                    string fresh = hit.transform.gameObject.GetComponent<UsableItem>().mode;
                                    if (fresh == "none")
                                    {
                                        ok = false;
                                    }
                                    else
                                    {
                                        r.fresh = fresh;
                                    }
                                }
                            }
                        }
                        if (Physics.Raycast(r.gameObject.transform.position + new Vector3(-3.5f, 0, 0), Vector3.forward, out hit, 4.0f) && !ok)
                        {
                            right = false;
                            if (FindObjectOfType<equipInfo>().CanEquip("fish"))
                            {

                                if (hit.transform.tag == "water")
                                
                                {
                                    ok= true;
                                    Debug.Log("water");
                                    freshwatering = true;
                                }
                                else if (hit.transform.tag == "ocean")
                                {
                                    ok = true;
                                    Debug.Log("ocean");
                                    freshwatering = false;
                                }
                                else if (hit.transform.tag == "pond")
                                {
                                    ok = true;
                                    freshwatering = false;
                                    string fresh = hit.transform.gameObject.GetComponent<UsableItem>().mode;
                                    Debug.Log("pond " + fresh);
                                    if (fresh == "none")
                                    {
                                        ok = false;
                                    }
                                    else
                                    {
                                        r.fresh = fresh;
                                    }
                                }
                            }
                        }
                        

                        if (!reeling)
                        {
							if (!hook)
							{
								if (universal == "fishWait")
								{
									hook = false;
									reeling = false;
									if (right)
									{
										r.action = "empty";
									}
									else
									{
										r.action2 = "empty";
									}
								}
								else if (universal == "waiting" & ok)
								{
									if (right)
									{
                                        if (freshwatering)
                                        {
                                            r.action = "fishLK";
                                        }
                                        else 
                                        {
                                            r.action = "fishOC";
                                        }
									}
									else
									{
                                        if (freshwatering)
                                        {
                                            r.action2 = "fishLK";
                                        }
                                        else
                                        {
                                            r.action2 = "fishOC";
                                        }
                                    }
									reeling = false;
									mi.harvesting = true;
									tmk.ForceStart(0.5f);
								}
							}
							else
							{
								if (universal == "fishWait")
								{
									if (right)
									{
										r.action = "empty";
									}
									else
									{
										r.action2 = "empty";
									}
									hook = false;
								}
								else if (universal == "fishNone")
								{
                                    reeling = true;
                                    if (right)
									{
										r.action = "fishReel";
										GameObject.Find("orange").GetComponent<blink>().Stop();
									}
									else
									{
                                        r.action2 = "fishReel";
										GameObject.Find("orange1").GetComponent<blink>().Stop();
									}
									tmk.Stop(true);
								}
							}
                        }
                        

                    }

                }
            }
        }
        if (universal == "fishWait" && reeling)
        {
            reeling = false;
            mi.harvesting = false;
            hook = false;
        }
        if (tmk.CheckStatus() && !reeling)
        {
            int rndm = UnityEngine.Random.Range(0, 100);
            float nexthit = UnityEngine.Random.Range(0.6f, 1.2f);
            if (hook)
            {
                hook = false;
                if (right)
                {
                    GameObject.Find("orange").GetComponent<blink>().Stop();
                }
                else
                {
                    GameObject.Find("orange1").GetComponent<blink>().Stop();
                }
                if (right)
                {
                    r.action = "fishLoose";
                }
                else
                {
                    r.action2 = "fishLoose";
                }
            }
            if (rndm % getBaitNumber() == 0)
            {
                if (universal == "fishNone" || universal=="fish4")
                {
                    hook = true;
                    if (right)
                    {
                        r.action = "fishTense";
                    }
                    else
                    {
                        r.action2 = "fishTense";
                    }
                    if (right)
                    {
                        GameObject.Find("orange").GetComponent<blink>().blinkLetter();

                    }
                    else
                    {
                        GameObject.Find("orange1").GetComponent<blink>().blinkLetter();
                    }
                    tmk.Start(nexthit);
                    return;
                }
            }
            tmk.Start(0.4f);
        }
    }

    public int getBaitNumber()
    {
        // poleUpgrade
        string temp = GameObject.Find("poleUpgrade").GetComponentInChildren<ItemSlot>().Name;
        int val = 40;
        if (temp == "flower") { val = 19; }
        else if (temp == "flower1") { val = 17; }
        else if (temp == "apple") { val = 21; }
        else if (temp == "cactuspear") { val = 24; }
        else if (temp == "berry") { val = 22; }
        else if (temp == "popcorn") { val = 14; }
        else if (temp == "coppercoin") { val = 19; }
        else if(temp == "silvercoin") { val = 17; }
        else if (temp == "goldcoin") { val = 12; }
        else if (temp == "gin") { val = 14; }
        else if (temp == "beer") { val = 21; }
        else if (temp == "tequila") { val = 17; }
        else if (temp == "vodka") { val = 19; }
        return val - cnsm.GetLevel("fishing");
    }

    public void Cancel()
    {
        tmk.Stop(true);
        hook = false;
        reeling = false;
        mi.harvesting = false;
        mi.capture = false;
        r.action = "fishCancel";
        r.action2 = "fishCancel";
        fishRotate fr = FindObjectOfType<fishRotate>();
        if(fr != null)
            fr.End();
    }
    private void OnMouseOver()
    {
        if (mi.ItemName == "empty" && ei.CanEquip("fish"))
        {
            mi.SetCursor("fish");
        }
    }
    private void OnMouseExit()
    {
        if (mi.ItemName == "empty")
        {
            mi.SetCursor("n");
        }
    }
}
