/*
 * Runs the opening story as a click-driven sequence: each mouse release on this object's collider
 * carries out the step named by ClickEvent and then names the next one. The steps rewrite and
 * reset the CustomText under "Display", call the factoryStart component on Events or on the
 * "Camera" object to play scene effects and camera slides, and move the option objects in z to
 * hide them. Setting Text or scName just after a Reset still works, because Reset only clears
 * state and drawing resumes in the next Update.
 */
using UnityEngine;

public class FactoryScene : MonoBehaviour
{
    /// <summary>
    /// Holds the name of the next step, from "factory" to "ship2".
    /// </summary>
    private string ClickEvent = "factory";
    /// <summary>
    /// Must carry a factoryStart component, since the first, third and fourth steps call it.
    /// </summary>
    public GameObject Events;
   
    // Use this for initialization
    void Start()
    {      
        GameObject display = GameObject.Find("Display");
        // Shrinks the display glyphs; only glyphs created after this pick up the new scale.
        display.GetComponentInChildren<CustomText>().SetScale(.8f);
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnMouseUp()
    {
        GameObject display = GameObject.Find("Display");
        display.GetComponentInChildren<CustomText>().SetScale(.8f);

        if (ClickEvent == "factory")
        {
            this.Events.GetComponent<factoryStart>().Begin_2();
            // Only TextDisplay is shown as an option; the empty second name leaves optionTwoButton
            // as it is.
            display.GetComponentInChildren<CustomText>().Reset("TextDisplay", "", "f2", "A robot slaved away|in a rocket factory...", "Continue...", "");
            ClickEvent = "factory2";
        }
        else if (ClickEvent == "factory2")
        {
            CustomText t = display.GetComponentInChildren<CustomText>();
            t.Text = "You are that robot...";
            // Reset(false) also hides optionTwoButton and TextDisplay until this text's
            // end-of-pass actions show them again.
            t.Reset(false);
            t.scName = "f2";
            ClickEvent = "factory3";
        }
        else if (ClickEvent == "factory3")
        {
            CustomText t = display.GetComponentInChildren<CustomText>();
            this.Events.GetComponent<factoryStart>().SecondScene();
            t.Text = "But soon you will|be replaced with |the Item Zapper 7200!";
            t.scName = "f3";
            t.Reset(false);
            ClickEvent = "factory4";
        }
        else if (ClickEvent == "factory4")
        {
            CustomText t = display.GetComponentInChildren<CustomText>();
            this.Events.GetComponent<factoryStart>().CloseScene();
            t.Text = "Now might be the|time to make a|break for it!";
            t.scName = "f4";
            t.Reset(false);
            ClickEvent = "factory5";
            // This object's own CustomText is the button label, retexted for the next step.
            CustomText button = gameObject.GetComponent<CustomText>();
            button.Text = "Run For It!";
            button.Reset(false);
        }
        else if (ClickEvent == "factory5")
        {
            ClickEvent = "ship1";
            // Hides Display; factoryStart shows it again with new text when its camera slide
            // arrives.
            display.transform.position = new Vector3(display.transform.position.x, display.transform.position.y, 4.1f);

            GameObject options = GameObject.Find("optionTwoButton");
            // The option button's ChoiceTwo now reacts as the "drown" choice.
            options.GetComponentInChildren<ChoiceTwo>().ch = "drown";

            GameObject.Find("RunRobo").GetComponent<Animator>().Play("roboWater");

            GameObject camera = GameObject.Find("Camera");
            camera.GetComponent<factoryStart>().Slide();
        }
        else if (ClickEvent == "ship1")
        {
            //first display disappear
            display.transform.position = new Vector3(display.transform.position.x + 3.8f, display.transform.position.y, 4.1f);
            CustomText t = display.GetComponentInChildren<CustomText>();
            // The text is set without a Reset; factoryStart's SlideEdge resets Display when its
            // slide arrives and sets scName to "ship9", which replaces the "f6" set here.
            t.Text = "You are on a pirate |ship. You role play |as a pirate...";
            t.scName = "f6";
            ClickEvent = "ship2";

            //second display disappear
            GameObject options = GameObject.Find("optionTwoButton");
            options.transform.position = new Vector3(options.transform.position.x + 3.8f, options.transform.position.y, 4.1f);

            GameObject d2 = GameObject.Find("TextDisplay");
            d2.transform.position = new Vector3(d2.transform.position.x + 3.8f, d2.transform.position.y, 4.1f);


            GameObject.Find("RunRobo").GetComponent<Animator>().Play("ship");
            GameObject camera = GameObject.Find("Camera");
            camera.GetComponent<factoryStart>().SlideEdge();
        }
        else if (ClickEvent == "ship2")
        {

            // Further clicks repeat this step, since ClickEvent is not changed again.
            GameObject.Find("RunRobo").GetComponent<Animator>().enabled = false;
            GameObject.Find("Script").GetComponent<Ship>().start = true;
        }



        }
    }
