/*
 * Closes a window when its X is clicked. Normally Close destroys the parent, first clearing
 * chestStore.chest when Notice is set. An X named "xMove" instead moves its parent 25 units toward
 * negative z. CloseXobj calls Close on every XObject in the scene.
 */
using UnityEngine;

public class XObject : MonoBehaviour
{
    public bool Notice;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnMouseDown(){
        Close();
    }
    public void Close(){
        if(this.gameObject.name != "xMove"){
            if(Notice){
                chestStore cstore = GameObject.FindObjectOfType<chestStore>();
                cstore.chest = null;
            }
            GameObject.Destroy(this.transform.parent.gameObject);
        }else{
            this.transform.parent.position += new Vector3(0,0,-25f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void CloseXobj(){
        XObject[] xgame =  GameObject.FindObjectsOfType<XObject>();
        foreach(XObject x in xgame){
            x.Close();
        }
    }
}
