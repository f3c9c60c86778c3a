using UnityEngine;

/// <summary>
/// Per-fish settings. Hooking a fish copies diff, speed and maxRotate into the catch minigame.
/// </summary>
public class fishInfo : MonoBehaviour {
	public string noticeName = "";
	public string ItemName = "";
	public string planet = "";
	public float diff;
	public bool freshwater = true;
	public float speed;
	public float maxRotate;
	public string requirment;
	public bool underworld;
	public float tmdMax;
	public float tmdMin;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		
	}
}
