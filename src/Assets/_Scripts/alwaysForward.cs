using UnityEngine;

public class alwaysForward : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The Animator on this object must have a state named "FORWARD".
        gameObject.GetComponent<Animator>().Play("FORWARD");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
