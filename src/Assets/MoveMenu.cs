/*
 * Lets a panel be dragged. A press on this object's collider records the pointer's world point,
 * and while the button is held, Update shifts the sibling MoveCont by each change in that point,
 * in x and y only.
 */
using UnityEngine;

public class MoveMenu : MonoBehaviour
{
 Transform gsub;
 Camera cmr;
 private Vector3 lastM=new Vector3(0f,0f,0f);
 bool drag=false;

 void Start()
    {
        cmr=GameObject.Find("Camera").GetComponent<Camera>();
        gsub = this.transform.parent.Find("MoveCont");
    }
 void OnMouseDown () {
        Vector2 v = Input.mousePosition;
 
 
 lastM=cmr.ScreenToWorldPoint(new Vector3(v.x,v.y,-40));
 drag=true;
 }
    void OnMouseUp() {
       drag=false;
    }
    void Update()
    {
      if(drag==true){
        Vector2 v = Input.mousePosition;
        Vector3 nM=cmr.ScreenToWorldPoint(new Vector3(v.x,v.y,-40));
        if(nM!=lastM)
        {
          float x=nM.x-lastM.x;
          float y=nM.y-lastM.y;

          gsub.localPosition=gsub.localPosition+new Vector3(x,y,0);
          lastM=nM;
        }


      }
    }
}
