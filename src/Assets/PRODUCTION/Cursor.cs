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
        cra = GameObject.Find("Camera").GetComponent<Camera>();
        if (cra == null)
        {
            FindObjectOfType<Camera>();
        }
        if (FindObjectsOfType<CursorBlink>().Length > 1)
        {
            Destroy(gameObject);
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
            cra = GameObject.Find("Camera").GetComponent<Camera>();
        }
       Vector2 p = Input.mousePosition;
        var a = cra.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
        a = new Vector3(a.x, a.y, cra.transform.position.z + 0.31f);
        transform.parent.position = a;

        if (Input.GetMouseButtonDown(0))
        {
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
