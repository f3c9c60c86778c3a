/*
 * Keeps the open or closed state of the game's menus and moves or instantiates their objects.
 * Entries are matched by MenuName and come in three kinds. Static panels move between LocOne or
 * LocInv and the parking spot LocX. Prefab panels are instantiated under FullBar by Enable.
 * Inventory panels stay open when other menus close. ChangeMenu toggles one menu and then calls
 * Disable with its name, which closes every other non-inventory menu. Unused XMenu panels are
 * destroyed after their MoveCont position and scale are saved for the next Enable.
 */
using UnityEngine;

/// <summary>
/// Serializable so entries can be edited in the Inspector. LastPlace and LastScale remember a
/// prefab menu's inner MoveCont transform between its instances.
/// </summary>
[System.Serializable]
public class Menu
{
    public string MenuName;
    public bool isPrefab;
    public bool isOpen;
    public bool inUse;
    public bool isInventory;
    public GameObject Object;
    public GameObject InGameObject;
    public Vector3 LastPlace;
    public Vector3 LastScale;
}


public class MenuControl : MonoBehaviour
{
    
    public Menu[] mObjs;
    public Vector3 LocOne;
    public Vector3 PrefabLoc;
    public Vector3 LocX;
    public Vector3 LocInv;
        
    /// <summary>
    /// Toggles the menu named mName. A name that matches no entry only closes the other
    /// non-inventory menus through the final Disable call.
    /// </summary>
    public void ChangeMenu(string mName)
    {
        bool invUsed = false;

        foreach (Menu m in mObjs)
        {
            if (m.MenuName == mName)
            {
                if (m.isInventory)
                {
                    invUsed = true;
                    if (m.isPrefab)
                    {
                        if (m.isOpen)
                        {
                            Disable("close");
                        }
                        else
                        {
                            Enable(m);
                        }
                    }
                    else
                    {
                        if (m.isOpen)
                        {
                            // Parking at LocX hides the inventory panel; isOpen is the only record
                            // of its state.
                            m.Object.transform.localPosition = LocX;
                            SetOpen(m.MenuName, false);
                        }
                        else
                        {
                            m.Object.transform.localPosition = LocInv;
                            SetOpen(m.MenuName, true);
                            XObject x = FindObjectOfType<XObject>();

                            if(x != null)
                            {
                                // Each opening of the inventory slides the XObject's parent 7
                                // units left until its x is -275 or less. From -270 it moves to
                                // -277 and then stays.
                                if(x.transform.parent.position.x > -275)
                                {
                                    x.transform.parent.position -= new Vector3(7, 0, 0);
                                }
                                
                            }
                        }
                    }
                }
                else if (m.isPrefab)
                {
                    if (m.isOpen)
                    {
                        // Disable skips only the entry whose name equals its argument. Passing a
                        // different name closes this prefab menu as well and destroys its panel
                        // unless it is in use.
                        Disable("close");
                    }
                    else
                    {
                        Enable(m);
                    }
                }
                else
                {
                    if (m.isOpen)
                    {
                        Disable("close");
                        m.Object.transform.localPosition = LocX;
                        SetOpen(m.MenuName, false);
                    }
                    else
                    {
                        m.Object.transform.localPosition = LocOne;
                        SetOpen(m.MenuName, true);
                    }
                }
            }
        }

        // Inventory toggles skip this step, so opening or closing the inventory leaves other menus
        // as they are.
        if (!invUsed)
        {
            Disable(mName);
        }
    }

    /// <summary>
    /// IsOpen and InUse return the value of the first entry with that name, and false for unknown
    /// names.
    /// </summary>
    public bool IsOpen(string name)
    {
        foreach (Menu m in mObjs)
        {
            if (m.MenuName == name)
            {
                return m.isOpen;
            }
        }
        return false;
    }

    public bool InUse(string name)
    {
        foreach (Menu m in mObjs)
        {
            if (m.MenuName == name)
            {
                return m.inUse;
            }
        }
        return false;
    }

    public void SetUse(string name, bool use)
    {
        for (int i = 0; i < mObjs.Length; i++)
        {
            if (mObjs[i].MenuName == name)
            {
                mObjs[i].inUse = use;
                // Only the build menu records its MoveCont transform here, whether it is being
                // marked used or unused.
                if(name == "build")
                {
                    Transform trans = mObjs[i].InGameObject.transform.Find("Cont").transform.Find("MoveCont").transform;
                    mObjs[i].LastPlace = trans.localPosition;
                    mObjs[i].LastScale = trans.localScale;
                }
            }
        }
    }

    public void SetOpen(string name, bool open)
    {
        for (int i = 0; i < mObjs.Length; i++)
        {
            if (mObjs[i].MenuName == name)
            {
                mObjs[i].isOpen = open;
            }
        }
    }

    public void Enable(Menu m)
    {
        GameObject instance = null;
        
        if (m.InGameObject != null)
        {
            // Any earlier instance is destroyed first, so each menu has at most one live copy,
            // tracked in InGameObject.
            Destroy(m.InGameObject);
        }

        instance = Instantiate(m.Object, new Vector3(0, 0, -1), m.Object.transform.rotation);
        if (m.isPrefab)
        {
            Transform trans = instance.transform.Find("Cont").transform.Find("MoveCont").transform;
            trans.localPosition = m.LastPlace;
            trans.localScale = m.LastScale;

            

        }

        instance.transform.parent = GameObject.Find("FullBar").transform;

        if (m.isInventory)
        {
            instance.transform.localPosition = LocInv;
        }
        else
        {
            instance.transform.localPosition = PrefabLoc;
        }

        m.InGameObject = instance;
        SetOpen(m.MenuName, true);
    }

    public void Disable(string name)
    {
        foreach (Menu m in mObjs)
        {
            if (m.MenuName != name)
            {
                // The name x widens the close to inventory menus too; this is how the Hide Panels
                // button clears everything.
                if (!m.isInventory || name =="x")
                {
                    if (m.Object != null)
                    {
                        if (!m.isPrefab)
                        {
                            m.Object.transform.localPosition = LocX;
                        }
                        SetOpen(m.MenuName, false);
                    }

                }
            }

        }

        XMenu[] xmenus = FindObjectsOfType<XMenu>();

        foreach(XMenu m in xmenus)
        {
            if(m.MenuName != name)
            {
                // Panels still in use are only parked at LocX instead of destroyed, so their state
                // survives.
                if (!InUse(m.MenuName))
                {
                    foreach(Menu x in mObjs)
                    {
                        if (m.MenuName == x.MenuName)
                        {
                            Transform trans = m.gameObject.transform.Find("Cont").transform.Find("MoveCont").transform;
                            x.LastPlace = trans.localPosition;
                            x.LastScale = trans.localScale;
                        }
                    }

                    
                    Destroy(m.gameObject);
                }
                else
                {
                    m.gameObject.transform.localPosition = LocX;
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Hide Panels closes gear settings, every menu including inventory, and all XObject
        // windows.
        if (Input.GetButtonDown("Hide Panels"))
        {
            FindObjectOfType<GearSettings>().Hide();
            Disable("x");
            CloseXobj();
        }
    }

    public void CloseXobj()
    {
        XObject[] xobjs = FindObjectsOfType<XObject>();

        foreach(XObject x in xobjs)
        {
            x.Close();
        }
    }

}
