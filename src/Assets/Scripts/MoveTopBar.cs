/*
 * Slides a top bar down while the cursor rests on it and back up once the cursor leaves. The bar
 * moved is the parent transform, and its starting local position is stored in Start. The mouse
 * handlers set a hit flag, and Update eases the parent toward yBot while hit is set and back to
 * the original y otherwise.
 */
using UnityEngine;

public class MoveTopBar : MonoBehaviour
{
    public float yTrigger;
    public float yTriggerUp;

    public float yBot;
    public float yTop;

    private bool hit= false;
    private Vector3 origin;

    // Start is called before the first frame update
    void Start()
    {
        origin = transform.parent.localPosition;
        // Turns the two inspector values from distances below the top edge into screen-pixel y
        // positions, e.g. 40 on a 1080-pixel screen becomes 1040.
        yTrigger = Screen.height  - yTrigger;
        yTriggerUp = Screen.height  - yTriggerUp;
    }

    // Update is called once per frame
    void Update()
    {
        if(hit) {

            // A lerp factor of 5 × deltaTime covers about 8% of the remaining distance per frame
            // at 60 fps, which gives an eased approach instead of a fixed speed.
            transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, new Vector3(transform.parent.localPosition.x,yBot,transform.parent.localPosition.z),5* Time.deltaTime);

             // Leaving the bar only ends the slide once the cursor is more than 150 pixels below
             // the top of the screen.
             if(Input.mousePosition.y< Screen.height-150) {
                 hit = false;
             }
        }

        if(hit ==false) {
            transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, new Vector3(transform.parent.localPosition.x,origin.y,transform.parent.localPosition.z),5*Time.deltaTime);
        }
    }

    private void OnMouseEnter() {
        hit = true;
    }

    private void OnMouseExit() {
        // Exits through the very top pixel row do not clear hit, so pushing the cursor off the top
        // edge keeps the bar down.
        if(Input.mousePosition.y < Screen.height -1) {

            hit = false;
        }
    }
}
