/*
 * On mouse press, ch picks the outcome: "drown" plays the drowning and fish animations, points the
 * "TextDisplayW" text at "waterDrown", restarts it and drops the camera 12 units; "nope" loads the
 * junkyard scene; any other value does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdvancedRPG;

public class ChoiceTwo : MonoBehaviour
{
    public string ch = "nope";
    private CustomText.TimeKeeper tk;
    // Start is called before the first frame update
    void Start()
    {
        tk = new CustomText.TimeKeeper();
    }

    // Update is called once per frame
    void Update()
    {
        tk.CheckStatus();
    }
    private void OnMouseDown() {
        if (ch == "drown") {
            GameObject.Find("RunRobo").GetComponent<Animator>().Play("drown");
            GameObject.Find("School").GetComponent<Animator>().Play("fish");
            GameObject.Find("TextDisplayW").GetComponentInChildren<CustomText>().scName = "waterDrown";
            GameObject.Find("TextDisplayW").GetComponentInChildren<CustomText>().Reset();
            GameObject.Find("Camera").transform.position += new Vector3(0, -12, 0);
        }
        else if (ch == "nope") {
            SceneManager.LoadScene("junkyard");
        }
    }

}
