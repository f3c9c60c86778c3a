using UnityEngine;

public class ScrollBack : MonoBehaviour {
    ScrollBook sb;

    // Start is called before the first frame update
    void Start() {

        // Requires a ScrollBook on the direct parent. A click steps back one page.
        sb = transform.parent.GetComponent<ScrollBook>();
    }

    void OnMouseUp() {
        sb.Back();
    }

}
