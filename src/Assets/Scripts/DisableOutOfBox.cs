/*
 * Every so often, enables each child BoxCollider2D and CircleCollider2D only if its position lies
 * inside a rectangle placed relative to the parent's position, and disables the others. The first
 * check runs 0.25 seconds after Start and then every 0.55 seconds.
 */
using UnityEngine;

public class DisableOutOfBox : MonoBehaviour
{
    /// <summary>
    /// The rectangle, as offsets from the parent, runs from x -4 to 3 and from y -3.3 to 3.3. w and
    /// h are the upper bounds, not widths.
    /// </summary>
    float x = -4f;
    float y = -3.3f;

    float w = 3f;
    float h = 3.3f;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start()
    {
        tmk.Start(0.25f);
    }
    public void insideBox()
    {
        BoxCollider2D[] bxs = gameObject.GetComponentsInChildren<BoxCollider2D>();
        CircleCollider2D[] cls = gameObject.GetComponentsInChildren<CircleCollider2D>();
        // Offsets are measured from the parent's position, not this object's.
        Vector3 myPos = transform.parent.position;

        for (int i = 0; i < bxs.Length; i++)
        {
            float xd = bxs[i].transform.position.x - myPos.x;
            float yd = bxs[i].transform.position.y - myPos.y;

            // Failing any one bound disables the collider and moves on. A child at offset (3.5, 0)
            // is past w = 3 and gets disabled, while one at (-4, 0) stays enabled because the
            // bounds include their edges.
            if (xd > w)
            {
                bxs[i].enabled = false;
                continue;
            }
            if (xd < x)
            {
                bxs[i].enabled = false;
                continue;
            }
            if (yd > h)
            {
                bxs[i].enabled = false;
                continue;
            }
            if (yd < y)
            {
                bxs[i].enabled = false;
                continue;
            }
            bxs[i].enabled = true;
        }
        // Circle colliders get the same test.
        for (int i = 0; i < cls.Length; i++)
        {
            float xd = cls[i].transform.position.x - myPos.x;
            float yd = cls[i].transform.position.y - myPos.y;

            if (xd > w)
            {
                cls[i].enabled = false;
                continue;
            }
            if (xd < x)
            {
                cls[i].enabled = false;
                continue;
            }
            if (yd > h)
            {
                cls[i].enabled = false;
                continue;
            }
            if (yd < y)
            {
                cls[i].enabled = false;
                continue;
            }
            cls[i].enabled = true;
        }
    }
    void Update()
    {
        if (tmk.CheckStatus())
        {
            insideBox();
            // The timer is restarted after each check to set up the next one.
            tmk.Start(0.55f);
        }
    }
}
