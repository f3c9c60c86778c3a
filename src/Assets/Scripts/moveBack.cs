/*
 * On start, every moveBack in the scene, this one included, is raised 50 in y, and this one is
 * then lowered 50. The newest one therefore stays in place while the older ones move up.
 */
using UnityEngine;

public class moveBack : MonoBehaviour {
    public float z = 0.05f;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start() {
        foreach (moveBack mb in FindObjectsOfType<moveBack>()) {
            mb.transform.position += new Vector3(0, 50, 0); //This is brutal
        }
        transform.position += new Vector3(0, -50, 0);
        tmk.Start(0.1f);
    }

    // Update is called once per frame
    void Update() {
        if (tmk.CheckStatus()) {
            // z doubles before each move, so the object moves 0.1, 0.2, 0.4 and onward in z on
            // each 0.1 s tick.
            z += z;
            transform.position += new Vector3(0, 0, z);
            tmk.Start(0.1f);
        }
    }
}
