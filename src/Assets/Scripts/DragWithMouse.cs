/*
 * Pans and zooms a child transform named "MoveCont" to act as a scrollable, zoomable view. The
 * scroll wheel or zoom buttons change its scale in steps of 0.05 between 0.4 and 1. The middle
 * mouse button or "Drag Menu" starts a drag that moves the child by the world-space mouse movement
 * each frame, and a right click while hovering resets its position and scale. The hover callbacks
 * set local and startable, which control these actions, and zoom and drag also require the
 * parent's local z to be above -4.
 */
using UnityEngine;

public class DragWithMouse : MonoBehaviour
{
    /// <summary>
    /// True while the cursor is over this collider. It allows the reset and, depending on the other
    /// conditions, starting a drag.
    /// </summary>
    public bool local;
    public bool drg;
    bool zoom;
    /// <summary>
    /// Set on the first hover and never cleared in this class, so zoom and drag stay possible from
    /// then on.
    /// </summary>
    bool startable;
    /// <summary>
    /// When set, a drag only starts while hovering. Otherwise a drag can start anywhere, unless an
    /// XObject exists.
    /// </summary>
    public bool ReqEnter;
    Vector3 lastM;
    Vector3 dist;

    Camera cmr;
    Transform gsub;
    // Start is called before the first frame update
    void Start()
    {
        cmr = GameObject.Find("Camera").GetComponent<Camera>();
        gsub = transform.Find("MoveCont");
        // The starting local position is kept; only its z is used, in moveDist.
        dist = gsub.localPosition;
    }

    void Update()
    {
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        bool zoomIn = wheel > 0 || Input.GetButton("Zoom In");
        bool zoomOut = wheel < 0 || Input.GetButton("Zoom Out");

        // The limit is checked before the step is added, so a scale of 0.97 becomes 1.02.
        if (zoomIn && transform.parent.localPosition.z > -4f && startable && gsub.localScale.x < 1)
        {
            gsub.localScale += new Vector3(0.05F, 0.05F, 0);
            //zoom in
        }
        else if (zoomOut && transform.parent.localPosition.z > -4f && startable && gsub.localScale.x > 0.4)
        {
            gsub.localScale -= new Vector3(0.05F, 0.05F, 0);
            //zoom out
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (local)
            {
                // A left click while hovering records the mouse's world position, passing -40 as
                // the depth.
                lastM = cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -40));
            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            if (local)
            {
                gsub.localPosition = new Vector3(0, 0, 0);
                gsub.localScale = new Vector3(1, 1, 1);
            }
        }
        if (Input.GetMouseButtonDown(2) || Input.GetButtonDown("Drag Menu"))
        {
            if (transform.parent.localPosition.z > -4f)
            {
                if (startable)
                {
                    if (!ReqEnter)
                    {
                        // With no XObject in the scene, a drag starts from anywhere; when one
                        // exists, only while hovering.
                        if (FindObjectOfType<XObject>() == null)
                        {
                            lastM = cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -40));
                            drg = true;
                        }
                        else if (local)
                        {
                            lastM = cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -40));
                            drg = true;
                        }
                    }
                    else
                    {
                        if (local)
                        {
                            lastM = cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -40));
                            drg = true;
                        }
                    }
                }
            }
        }
        if (Input.GetMouseButtonUp(2) || Input.GetButtonUp("Drag Menu"))
        {
            // Releasing the button or the drag input ends the drag.
            drg = false;
        }
        if (drg)
        {
            Vector3 ms = cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -40));
            // The change since the last frame is applied and then lastM is updated, so motion adds
            // up step by step; moving the mouse from (1, 1) to (1.5, 0.8) shifts the view by (0.5,
            // -0.2).
            if (ms != lastM)
            {
                float xm = ms.x - lastM.x;
                float ym = ms.y - lastM.y;
                gsub.localPosition += new Vector3(xm, ym, 0);
                lastM = ms;
            }
        }
    }
    /// <summary>
    /// Moves the view by the mouse movement multiplied by its own length and divided by 100, so a
    /// 2-unit move in x shifts it by 2 × 2 / 100 = 0.04. Passing true for direct reverses the
    /// direction.
    /// </summary>
    void moveDist(Vector3 orgn, bool direct)
    {
        Vector3 mspos = cmr.ScreenToWorldPoint(new Vector3((Input.mousePosition.x), Input.mousePosition.y, -40));
        mspos.z = dist.z;
        float mdist = Vector2.Distance(mspos, lastM);
        Vector3 ss = gsub.localScale;
        float xm = mspos.x - lastM.x;
        float ym = mspos.y - lastM.y;
        if (mdist == 0)
        {
            mdist = 0.0001f;
        }
        float dx = mdist * xm / 100;
        float dy = mdist * ym / 100;

        if (!direct)
        {
            gsub.localPosition += new Vector3(dx, dy, 0);
        }
        else
        {
            gsub.localPosition -= new Vector3(dx, dy, 0);
        }
    }
    void OnMouseOver()
    {
        if (!local)
        {
            local = true;
        }
        // While the cursor is over the object, local and startable are set every frame.
        startable = true;
    }

    void OnMouseEnter()
    {
        local = true;
    }

    void OnMouseExit()
    {
        // Leaving the collider clears local, which stops new drags that need hovering but does not
        // end one already in progress.
        local = false;
    }
}
