using UnityEngine;

public class ScrollForward : MonoBehaviour {
    ScrollBook sb;

    // Start is called before the first frame update
    void Start() {

        // Requires a ScrollBook on the direct parent. A click advances one page.
        sb = transform.parent.GetComponent<ScrollBook>();
    }

    void OnMouseUp() {
        sb.Next();
    }

}
