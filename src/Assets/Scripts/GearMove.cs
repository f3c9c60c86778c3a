/*
 * Lets the mouse drag this object along one axis within flex units either side of originPos and
 * reports the position to a SliderBar as a 0–1 percentage and a frame from 0 to 15. Update caches
 * the mouse position; OnMouseDrag turns it into a world point 10 units in front of the camera,
 * clamps the handle and writes progress. updateOrigin sets the starting state: at the top with
 * frame 15, or at frame 8 with percentage 0.5.
 */
using UnityEngine;

public class GearMove : MonoBehaviour
{
    /// <summary>
    /// Half the travel range; it must be greater than 0, because the drag divides by flex * 2.
    /// </summary>
    public float flex;
    public int min;
    public int max;
    public SliderBar progress;
    public Transform originPos;
    private float x;
    private float y;
    public bool startAtTop;
    private bool setonce = false;
    /// <summary>
    /// When set, the object named "Camera" converts the mouse position instead of Camera.main.
    /// </summary>
    public bool MapCm = false;
    private float percentBegin;
    /// <summary>
    /// Chooses the y axis when true and the x axis otherwise.
    /// </summary>
    public bool vertical;
    private void Start()
    {

    }

    public void updateOrigin()
    {
        if (!setonce)
        {
            setonce = true; }
        // Only the top start moves the handle; the other branch sets progress to the middle and
        // leaves the handle where it is.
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
        // Any drag clears the SliderBar's stopMove flag before new values are written.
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
            float distance = v.y - originPos.position.y;
            float fromStart = v.y - (originPos.position.y - flex);
            float offset = distance;
            if (distance < 0)
            {
                distance *= -1;
            }
            // Inside the range the handle follows the mouse; outside it, the sign of offset picks
            // the end it sticks to.
            if (distance < flex)
            {
                transform.position = new Vector3(transform.position.x, v.y, originPos.position.z);
            }

            else if (offset < 0)
            {
                transform.position = new Vector3(transform.position.x, originPos.position.y - flex, originPos.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, originPos.position.y + flex, originPos.position.z);
            }


            // fromStart is measured from the bottom end, so with origin y 0, flex 2 and the mouse
            // at y 1: fromStart 3, percent 3/4 = 0.75, frame rounds 11.25 to 11. With the mouse at
            // y 5 the handle stops at 2 and percent is clamped from 1.75 to 1.
            float percent = fromStart / (flex * 2);

            if(percent > 1)
            {
                percent = 1;
            }
            if(percent < 0)
            {
                percent = 0;
            }
            progress.percentage = percent;
            int frame = Mathf.RoundToInt(percent*15);
            if(frame > 15)
            {
                frame = 15;
            }
            if(frame < 0)
            {
                frame = 0;
            }
            progress.frame = frame;
        }
        else
        {
            Vector3 v = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10));
            if (MapCm)
            {
                v = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(x, y, 10));
            }
            float distance = v.x - originPos.position.x;
            float fromStart = v.x - (originPos.position.x - flex);
            float offset = distance;
            if (distance < 0)
            {
                distance *= -1;
            }
            if (distance < flex)
            {
                transform.position = new Vector3(v.x, transform.position.y, originPos.position.z);
            }

            else if (offset<0)
            {
                transform.position = new Vector3(originPos.position.x - flex, transform.position.y, originPos.position.z);
            }
            else
            {
                transform.position = new Vector3(originPos.position.x + flex, transform.position.y, originPos.position.z);
            }
            // Same scale as the vertical case, measured from the left end; the frame is rounded
            // from the unclamped value and then clamped, which gives the same result.
            float fraction = fromStart / (flex*2);
            float frameValue = fraction * 15;
            float percent = fraction;
            if(percent > 1)
            {
                percent = 1;
            }
            if(percent < 0)
            {
                percent = 0;
            }
            progress.percentage = percent;
            int frame = Mathf.RoundToInt(frameValue);
            if (frame > 15)
            {
                frame = 15;
            }
            if (frame < 0)
            {
                frame = 0;
            }
            progress.frame = frame;


        }
    }

}
