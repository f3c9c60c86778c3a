/*
 * Advances a three-step space story on each mouse release, using SceneName as the step marker
 * instead of loading scenes. The first two clicks move the "button" object to y −8.4, shrink the
 * text to 0.8 and give ct a new passage; the second also plays Robot's "Gravity" clip. The third
 * click plays Robot2's "Jptr" clip, restarts the "TextJ" text under scene name "jupiter" and moves
 * the camera to x 57.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdvancedRPG;

namespace AdvancedRPG {
    public class ChoiceSpace : MonoBehaviour
    {
        public string SceneName = "space1";
        public CustomText ct;
        public GameObject Robot;
        public GameObject Robot2;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        private void OnMouseUp() {
            // Each branch sets the next marker first, so one click runs exactly one step;
            // SceneName stays "space3" afterwards, so later clicks repeat the last step.
            if (SceneName == "space1") {
                SceneName = "space2";
                GameObject bt = GameObject.Find("button");
                bt.transform.position = new Vector3(bt.transform.position.x,-8.4f,bt.transform.position.z);
                ct.SetScale(0.8f);
                ct.Reset("button", "", "space2", "Normally you |would have died...|but you are the|main character...", "continue...", "");
            } else if (SceneName == "space2") {
                SceneName = "space3";
                GameObject bt = GameObject.Find("button");
                bt.transform.position = new Vector3(bt.transform.position.x, -8.4f, bt.transform.position.z);
                ct.SetScale(0.8f);
                ct.Reset("button", "", "space3", "You feel yourself|being pulled towards|a larger |gravitational field...", "continue...", "");
                Robot.GetComponent<Animator>().Play("Gravity");
            } else if (SceneName == "space3") {
                Robot2.GetComponent<Animator>().Play("Jptr");
                GameObject.Find("TextJ").GetComponentInChildren<CustomText>().Reset();
                GameObject.Find("TextJ").GetComponentInChildren<CustomText>().scName = "jupiter";
                GameObject.Find("Camera").transform.position = new Vector3(57, 0, -10);
                Debug.Log(SceneName+"test");
            }
        }
    }
}
