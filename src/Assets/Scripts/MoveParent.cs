/*
 * Lets the player drag this object's parent with the mouse. The press records the world-space
 * offset between the parent and the cursor. Each frame while dragging, the parent follows the
 * cursor plus that offset and keeps its own z. Releasing the left button ends the drag.
 */
using UnityEngine;

public class MoveParent : MonoBehaviour {

    Transform prt;
    bool drag;
    Vector3 diff = new Vector3(0,0,0);
    void Start() {
        prt = transform.parent;
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            drag = false;
        }
        if (drag) { 
            Vector2 sPos = Input.mousePosition;
            Vector3 position = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(sPos.x, sPos.y, 0));
            position = new Vector3(position.x, position.y, prt.position.z);
            prt.transform.position = position + diff;
        }
    }


    void OnMouseDown() {
        drag = true;
        Vector2 sPos = Input.mousePosition;
        Vector3 position = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(sPos.x, sPos.y, 0));
        position = new Vector3(position.x, position.y, prt.position.z);
        // Keeping the offset stops the parent's pivot from snapping to the cursor on the first
        // drag frame.
        diff = new Vector3(prt.transform.position.x, prt.transform.position.y, position.z) - position;
    }
}
