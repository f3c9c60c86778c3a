using UnityEngine;

public class GearMove : MonoBehaviour
{
    public float flex;
    public int min;
    public int max;
    public SliderBar progress;
    public Transform originPos;
    private float x;
    private float y;
    public bool startAtTop;
    private bool setonce = false;
    public bool MapCm = false;
    private float percentBegin;
    public bool vertical;
    private void Start()
    {

    }

    public void updateOrigin()
    {
        if (!setonce)
        {
            setonce = true; }
        if (startAtTop)
        {
            transform.position = new Vector3(originPos.position.x, originPos.position.y + flex, originPos.position.z);
            progress.frame = 15;
            progress.percentage = 1;
            percentBegin = originPos.position.y - flex;
        }
        else
        {
            progress.frame = 8;
            progress.percentage = 0.5f;
            percentBegin = originPos.position.x - flex;
        }

    }
    // Update is called once per frame
    void Update()
    {
        x = Input.mousePosition.x;
        y = Input.mousePosition.y;
    }

    private void OnMouseDown()
    {

    }

    private void OnMouseUp()
    {

    }

    private void OnMouseDrag()
    {
        if (progress.stopMove)
        {
            progress.stopMove = false;
        }
        if (vertical)
        {
            Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10));
            if (MapCm)
            {
                v = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(x, y, 10));
            }
            float z = v.y - originPos.position.y;
            float zz = v.y - (originPos.position.y - flex);
            float m = z;
            if (z < 0)
            {
                z *= -1;
            }
            if (z < flex)
            {
                transform.position = new Vector3(transform.position.x, v.y, originPos.position.z);
            }

            else if (m < 0)
            {
                transform.position = new Vector3(transform.position.x, originPos.position.y - flex, originPos.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, originPos.position.y + flex, originPos.position.z);
            }


            float a = zz / (flex * 2);

            if(a > 1)
            {
                a = 1;
            }
            if(a < 0)
            {
                a = 0;
            }
            progress.percentage = a;
            int l = Mathf.RoundToInt(a*15);
            if(l > 15)
            {
                l = 15;
            }
            if(l < 0)
            {
                l = 0;
            }
            progress.frame = l;
        }
        else
        {
            Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10));
            if (MapCm)
            {
                v = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(x, y, 10));
            }
            float z = v.x - originPos.position.x;
            float zz = v.x - (originPos.position.x - flex);
            float m = z;
            if (z < 0)
            {
                z *= -1;
            }
            if (z < flex)
            {
                transform.position = new Vector3(v.x, transform.position.y, originPos.position.z);
            }

            else if (m<0)
            {
                transform.position = new Vector3(originPos.position.x - flex, transform.position.y, originPos.position.z);
            }
            else
            {
                transform.position = new Vector3(originPos.position.x + flex, transform.position.y, originPos.position.z);
            }
            float zzz = zz / (flex*2);
            float n = zzz * 15;
            float a = zzz;
            if(a > 1)
            {
                a = 1;
            }
            if(a < 0)
            {
                a = 0;
            }
            progress.percentage = a;
            int l = Mathf.RoundToInt(n);
            if (l > 15)
            {
                l = 15;
            }
            if (l < 0)
            {
                l = 0;
            }
            progress.frame = l;


        }
    }

}
