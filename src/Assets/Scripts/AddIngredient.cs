/*
 * Takes resources dragged on the mouse and drops them onto this object, counts them against the
 * required amounts, and once every requirement is met starts a flight that ends by loading another
 * scene. OnMouseOver marks the object as hovered (trgr) and captures the mouse. Update then treats
 * a left-button release during that hover as a drop and calls OnMouseUp at most once until the
 * pointer exits. When all quantities reach zero, metReq starts Move2D's sequence. Update later
 * detects that the sequence has finished and runs a timed flight before the scene change, but only
 * while move.newInput is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AddIngredient : MonoBehaviour
{   
    public Move2D move;
    public MouseItem mouseI;
    public GameObject Robo;
    public GameObject RoboHead;
    public GameObject rocketFire;
    public InventorySquares inv;
    public string currentScene;
    /// <summary>
    /// Parallel to quantitys: quantitys[i] is how much of ingred[i] is still required, so both
    /// lists must be the same length.
    /// </summary>
    public List<string> ingred;
    public List<int> quantitys;
    public bool metReq;
    private bool fly;
    /// <summary>
    /// tm times the flight before the scene load; tmNot spaces out the drag-and-drop hint.
    /// </summary>
    CustomText.TimeKeeper tm = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmNot = new CustomText.TimeKeeper();
    /// <summary>
    /// Blocks more than one drop per hover; OnMouseExit clears it.
    /// </summary>
    bool once; 
    public bool trgr= true;
    // Start is called before the first frame update
    void Start()
    {
        tmNot.Start(1.25f);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonUp(0) && trgr && !once){
            OnMouseUp();
            once = true;
        }
        // Cleared every frame, so a release counts only if OnMouseOver set trgr again since the
        // previous Update.
        trgr = false;
        if(!move.newInput){
            // The end condition depends on the scene. In "jkyd" it is the robot coming within 3.4
            // units of its head; in any other scene it is the robot passing x = -21. Each then has
            // its own destination and drift.
            if(currentScene == "jkyd"){
                if(Vector3.Distance(Robo.transform.position, RoboHead.transform.position) < 3.4f){
                    BeginFly();
                }
                if(fly){
                    // Until tm runs out the object drifts 0.1 units a frame; after that the next
                    // scene loads.
                    if(tm.CheckStatus()){
                        SceneManager.LoadScene("spacePirates");
                    }else{
                        this.transform.position += new Vector3(0.1f,0,0);
                    }
                }
            }else{
                if(Robo.transform.position.x < -21 && !fly){
                    BeginIslandFly();
                }
                if(fly){
                    if(tm.CheckStatus()){
                        SceneManager.LoadScene("alien");
                    }else{
                        this.transform.position += new Vector3(0.1f,0.05f,0);
                    }
                }
            }
        }
    }
    void  OnMouseOver(){
         if(mouseI == null){
            mouseI =  GameObject.FindObjectOfType<MouseItem>();
        }
        trgr = true;
        mouseI.capture = true;
        // The hint appears only when the cursor holds nothing and tmNot has run out; both branches
        // restart the timer.
        if(mouseI.ItemName == "empty" && tmNot.CheckStatus()){
            notifyMessage notify = GameObject.FindObjectOfType<notifyMessage>();
            notify.CreateMessage("Drag and Drop Resources!   ",0);
            tmNot.Start(1.25f);
        }else{
            tmNot.Start(0.75f);
        }
    }
    /// <summary>
    /// Pushes the robot 10 units back on z, brings the head and the fire 1.9 forward, plays the
    /// sound and gives the flight 3 seconds.
    /// </summary>
    public void BeginFly(){
        Robo.transform.position += new Vector3(0,0,10);
        RoboHead.transform.position += new Vector3(0,0,-1.9f);
        rocketFire.transform.position += new Vector3(0,0,-1.9f);
        this.gameObject.GetComponent<AudioSource>().Play();
        fly = true;
        tm.Start(3f);
    }
    /// <summary>
    /// The island version moves nothing and flies for 4 seconds.
    /// </summary>
    public void BeginIslandFly(){
        fly = true;
        this.gameObject.GetComponent<AudioSource>().Play();
        tm.Start(4f);
    }
    void OnMouseExit(){
        once = false;
        mouseI.capture = false;
    }
    void OnMouseDown(){
        move.SetPosition();
    }
    void OnMouseUp(){
        if(mouseI.ItemName != "empty"){
            for(int i = 0; i < ingred.Count; i++){
                if(ingred[i] == mouseI.ItemName){
                    metReq = true;
                    notifyMessage notify = GameObject.FindObjectOfType<notifyMessage>();
                    notify.CreateMessage("Resource Accepted! ",0);
                   
                   
                   // Takes as much as is both held and needed. If 5 are needed and 3 are held, 2
                   // are still needed and 0 are held. If 5 are needed and 8 are held, nothing more
                   // is needed and 3 are held.
                   int curQ = mouseI.quantity;
                    if(quantitys[i] > mouseI.quantity){
                        quantitys[i] -= curQ;
                        mouseI.quantity -= curQ;
                    }else{
                        if(curQ == quantitys[i]){
                            quantitys[i] = 0;
                            mouseI.quantity -= curQ;
                        }else{
                            mouseI.quantity -= quantitys[i];
                            quantitys[i] = 0;
                        }
                    }
                }
            }
            // Recomputed after every drop: any requirement still nonzero clears metReq, so the
            // flag survives only when all are met.
            for(int i = 0; i < ingred.Count; i++){
                if(quantitys[i] != 0){
                    metReq = false;
                }
            }
            mouseI.Reset();
        }
        if(metReq){
            if(currentScene == "jkyd"){
                move.BeginSequence();
            }else{
                move.BeginIslandSeq();
            }
        }
        
    }
}
