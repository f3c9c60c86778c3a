using UnityEngine;

public class forward : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseEnter()
    {
        // Mouse events need a collider; the Animator must be on this object.
        gameObject.GetComponent<Animator>().Play("FORWARD");
    }

    private void OnMouseExit()
    {
        // State name must match the controller exactly.
        gameObject.GetComponent<Animator>().Play("New State");
    }
}
