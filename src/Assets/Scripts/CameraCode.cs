using UnityEngine;

public class CameraCode : MonoBehaviour {
	// Start is called before the first frame update

	void Start() {
		// Orthographic mode sorts transparent sprites by depth along the camera axis, not by
		// distance from the camera position.
		GetComponent<Camera> ().transparencySortMode = TransparencySortMode.Orthographic;
		}
        
	// Update is called once per frame
	void Update() {
		
	}
}
