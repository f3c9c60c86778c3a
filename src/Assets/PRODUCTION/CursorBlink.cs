/*
 * Replaces the system cursor with a sprite whose parent object follows the mouse and is kept
 * across scene loads. Start destroys that parent when more than one CursorBlink exists. Update
 * finds a camera again if the old one is gone, maps the mouse into world space and, on each left
 * click, steps through the cursors array at 0.1 s per frame, then stops with the index back at 0.
 */
using UnityEngine;

public class CursorBlink : MonoBehaviour
{
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public Sprite[] cursors;
    SpriteRenderer spr;
    int i = 0;

    public Camera cra;
    // Start is called before the first frame update
    void Awake()
    {
        DontDestroyOnLoad(gameObject.transform.parent.gameObject);
    }
    void Start()
    {
        Cursor.visible = false;
        spr = gameObject.GetComponent<SpriteRenderer>();
        GameObject go = GameObject.Find("Camera");
        if (go != null) cra = go.GetComponent<Camera>();
        if (cra == null)
        {
            cra = FindObjectOfType<Camera>();
        }
        if (FindObjectsOfType<CursorBlink>().Length > 1)
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }

    public void Blink()
    {
        tmk.Start(0.1f);
    }
    // Update is called once per frame
    void Update()
    {
        if (cra == null)
        {
            GameObject go = GameObject.Find("Camera");
            cra = go != null ? go.GetComponent<Camera>() : FindObjectOfType<Camera>();
        }
       Vector2 p = Input.mousePosition;
        var a = cra.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
        // The z is set 0.31 beyond the camera's own z rather than taken from ScreenToWorldPoint.
        a = new Vector3(a.x, a.y, cra.transform.position.z + 0.31f);
        transform.parent.position = a;

        if (Input.GetMouseButtonDown(0))
        {
            // A near-zero delay lets the first animation frame show on the next timer check.
            tmk.Start(0.001f);
        }
        if (tmk.CheckStatus())
        {
            spr.sprite = cursors[i];
            i++;
            if (i >= cursors.Length)
            {
                i = 0;
                tmk.Stop();
                return;
            }
            tmk.Start(0.1f);
        }
    }
}
