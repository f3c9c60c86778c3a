using UnityEngine;

public class MoveAlien : MonoBehaviour{
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Moves 1.5 units per second on both x and y, independent of frame rate.
        transform.position += new Vector3(1.5f, 1.5f, 0) * Time.deltaTime;
    }
}
