/*
 * Holds a plant name; its Start and Update do nothing.
 */
using UnityEngine;

public class SquirrelGather : MonoBehaviour {

	public string Plant;

	void Start () {
	
	}

	void Update () {
	
	}
}
