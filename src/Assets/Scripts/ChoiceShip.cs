using UnityEngine;
using UnityEngine.SceneManagement;
using AdvancedRPG;

public class ChoiceShip : MonoBehaviour
{
    public CustomText ct;
    /// <summary>
    /// A two-click state: "one" before the first click, "two" after it. Any value other than "one"
    /// loads the scene.
    /// </summary>
    string step = "one";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseUp() {
        if (step == "one") {
            // The first click only animates and swaps the text. The scene loads on the next click.
            GameObject.Find("island").GetComponent<Animator>().Play("move");
            ct.Reset("ButtonDisplay","","island2","A rogue island |careens off course|and smashes into| your ship...", "Continue...","");
            step = "two";
        } else {
            SceneManager.LoadScene("island");
        }
    }
}
