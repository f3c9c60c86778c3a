/*
 * Drives a bar that shows one sprite from sprites, picked by frame, and can also move an object by
 * percentage.
 */
using UnityEngine;

public class SliderBar : MonoBehaviour
{

    public int frame;
    public float percentage;
    public GameObject MoveObject;
    public float bottom;
    public Sprite[] sprites;
    public float top = 10;
    /// <summary>
    /// Begins at 1, so a frame that is 1 at start is not applied until frame changes.
    /// </summary>
    private float lastFrame = 1;
    private float y;
    public bool stopMove = true;

    public bool moveAnObject;
    public bool moveInvert;

    private Vector3 org;



    // Start is called before the first frame update
    void Start()
    {
        if(moveAnObject) {
            y = MoveObject.transform.position.y;
        }
        if(moveInvert) {
           // If both flags are set, the local y read here overwrites the world y read above.
           y = MoveObject.transform.localPosition.y;
        }
        org = transform.position;
    }

    public void SetPercent(float per) {

    }
    // Update is called once per frame
    void Update()
    {

        // The sprite changes only when frame changes and is a valid index, so -1 or values past
        // the array are ignored.
        if(frame != lastFrame && frame < sprites.Length && frame > -1) {

            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[frame];

            lastFrame = frame;
        }

        if(moveAnObject) {
            // World y = y - top × (1 - percentage), e.g. y 5, top 10, percentage 0.25 gives 5 -
            // 7.5 = -2.5. At percentage 1 the object sits at its starting y.
            MoveObject.transform.position = new Vector3(MoveObject.transform.position.x,y - (top * (1-percentage)) ,MoveObject.transform.position.z);
        }else {

            // The inverted mode runs only when moveAnObject is false and stopMove is cleared. It
            // sets local y to the negative of the same formula.
            if(moveInvert) {
                if(!stopMove) {

                MoveObject.transform.localPosition = new Vector3(MoveObject.transform.localPosition.x, -(y - (  top* (1-percentage))) ,MoveObject.transform.localPosition.z);
                }

            }
        }
    }

    
}
