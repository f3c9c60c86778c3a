/*
 * Makes a tin guard react to the item carried on the cursor by MouseItem. Releasing the left
 * button over it applies a dye to the next body part, or adds fuel to MoveTinGuard and switches
 * the guard on. Switching on and off shifts the eye and flame sprites. Attack aims the eyeball and
 * manages a flintlock spawned on whichever side the target is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizeTinGuard : MonoBehaviour
{
    public GameObject Head;
    public GameObject EyeClosed;
    public GameObject EyeOpen;
    public GameObject EyeBall;
    public GameObject Hat;
    public GameObject Vest;
    public GameObject Pocket;
    public GameObject Tie;
    public GameObject Bow;
    public GameObject Flame;
    public GameObject Weapon;
    bool pistolRight = false;
    GameObject gpistol;
    public Vector3 pstL;
    public Vector3 pstR;
    public List<string> FuelName;
    public List<string> Dye;
    public List<Color> dyeColor;
    private MouseItem mi;
    private notifyMessage nm;

    public Vector3 lookL;
    public Vector3 lookR;
    void Start()
    {
        nm = FindObjectOfType<notifyMessage>();
        mi = FindObjectOfType<MouseItem>();
    }
    int selection = 0;
    bool on = false;
    bool mouseOver = false;
    // Update is called once per frame
    void Update()
    {
        // While hovered, cursor capture is held on and Recieve runs every frame. It only acts on
        // the frame the mouse button is released.
        if(mouseOver)
        {
            mi.capture = true;
            Recieve(mi.ItemName);
        }
    }
    private void OnMouseEnter()
    {
        mouseOver = true;
    }

    private void OnMouseExit()
    {
        mouseOver = false;
        mi.capture = false;
    }
    public bool Recieve(string item)
    {
        if (Input.GetMouseButtonUp(0) && mi.quantity > 0)
        {
            // Dye and dyeColor are parallel lists, so the first Dye entry matching the item picks
            // its color at the same index. Each dye uses one unit, and MouseItem is reset when
            // none are left.
            for (int i = 0; i < Dye.Count; i++)
            {
                if (Dye[i] == item)
                {
                    ColorIt(dyeColor[i]);
                    mi.quantity = mi.quantity - 1;
                    if (mi.quantity <= 0)
                    {
                        mi.Reset();
                    }
                    return true;
                }
            }
            MoveTinGuard m = gameObject.GetComponent<MoveTinGuard>();
            if (FuelName.Contains(mi.ItemName))
            {
                // Fuel is worth 3 per unit and at most 10 units are taken per drop. For example, 4
                // units add 12 fuel and leave 0, while 15 units add 30 and leave 5.
                if (mi.quantity < 10)
                {
                    m.Fuel = m.Fuel + mi.quantity * 3;
                    mi.quantity = 0;
                }
                else
                {
                    m.Fuel = m.Fuel + 30;
                    mi.quantity = mi.quantity - 10;
                   

                }
                m.status = "Move";
                nm.CreateMessage("Fuel Accepted! ", 0f);
                TurnOn();
            }
            else
            {
                // Any item that is neither dye nor fuel shows a bubble listing the fuel names.
                string[] strs = FuelName.ToArray();
                nm.CreateBubble(strs, false, null);
            }
        }
        // Only a dye drop returns true; a fuel drop falls through to false.
        return false;
    }
    public void ColorIt(Color c)
    {
        if (selection == 0)
        {
            Head.GetComponent<SpriteRenderer>().color = c;
        }
        else if (selection == 1)
        {
            Vest.GetComponent<SpriteRenderer>().color = c;
        }
        else if (selection == 2)
        {
            Hat.GetComponent<SpriteRenderer>().color = c;
        }
        else if (selection == 3)
        {
            Pocket.GetComponent<SpriteRenderer>().color = c;
        }
        else if (selection == 4)
        {
            Tie.GetComponent<SpriteRenderer>().color = c;
        }
        else if (selection == 5)
        {
            Bow.GetComponent<SpriteRenderer>().color = c;
        }
        else
        {
            EyeClosed.GetComponent<SpriteRenderer>().color = c;
        }
        // selection cycles 0 to 6: head, vest, hat, pocket, tie, bow, closed eye. After the closed
        // eye (6), the pre-increment makes it 7 and it wraps back to 0.
        if (++selection > 6)
        {
            selection = 0;
        }
    }
    public void TurnOn()
    {
        // The on flag makes the sprite offsets apply only once. TurnOff subtracts the same
        // vectors, so the two calls exactly undo each other.
        if (on == false)
        {
            EyeClosed.transform.position = EyeClosed.transform.position + new Vector3(0,0,0.07f);
            EyeOpen.transform.position = EyeOpen.transform.position + new Vector3(0, 0, -0.08f);
            Flame.transform.position = Flame.transform.position + new Vector3(0, -0.12f, 0);
            on = true;
        }
    }
    public void TurnOff()
    {
        if (on == true)
        {
            EyeClosed.transform.position = EyeClosed.transform.position - new Vector3(0, 0, 0.07f);
            EyeOpen.transform.position = EyeOpen.transform.position - new Vector3(0, 0, -0.08f);
            Flame.transform.position = Flame.transform.position - new Vector3(0, -0.12f, 0);
            on = false;
        }
    }

    public void PutAway()
    {
        if (gpistol != null)
        {
            Destroy(gpistol);
            gpistol = null;
        }
    }

    /// <summary>
    /// A pistol held on the wrong side of the target is only put away on this call, with no shot.
    /// The next call then spawns one on the correct side and fires.
    /// </summary>
    public void Attack(Vector3 Target)
    {
        Look(Target);
        if (gpistol != null)
        {
            if (Target.x > transform.position.x)
            {
                if (pistolRight == false)
                {
                    PutAway();
                }
                else
                {
                    Shoot(Target);
                }
            }
            else
            {
                if (pistolRight == true)
                {
                    PutAway();
                }
                else
                {
                    Shoot(Target);
                }
            }
        } else
        {
            if (Target.x > transform.position.x)
            {
                pistolRight = true;
                gpistol = Instantiate(Weapon, pstR, Weapon.transform.rotation);
                // Only the right-hand pistol has its rotation zeroed; the left one keeps the
                // Weapon prefab's rotation.
                gpistol.transform.eulerAngles = new Vector3(0, 0, 0);
                gpistol.transform.parent = transform;
                gpistol.transform.localPosition = pstR;
                Shoot(Target);
            }
            else
            {
                pistolRight = false;
                gpistol = Instantiate(Weapon, pstL, Weapon.transform.rotation);
                gpistol.transform.parent = transform;
                gpistol.transform.localPosition = pstL;
                Shoot(Target);
            }
        }
        

    }

    public void Shoot(Vector3 Target)
    {
        if (gpistol != null)
        {
            FireFlintLock f = gpistol.GetComponent<FireFlintLock>();
            f.setTarget = true;
            f.target = Target;
            f.Fire(new Vector3(0.37f, 0.1f, 0f));
        }
    }

    public void Look(Vector3 target)
    {
        // The eyeball only follows the target while the guard is switched on.
        if (on == true)
        {
            if (target.x > transform.position.x)
            {
                EyeBall.transform.localPosition = lookR;
                
            }
            else
            {
                EyeBall.transform.localPosition = lookL;
            }
        }
    }
}
