using UnityEngine;

public class CircleProgress : MonoBehaviour
{
    SpriteRenderer      Renderer;
    public Sprite       []Progress;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Setup(float current, float total){
        Renderer = this.gameObject.GetComponent<SpriteRenderer>();
        Renderer.color = new Color(0,0,0,0);
        float fr = current/total;
        if(fr > 1){
             Renderer.color = new Color(1,1,1,1);
            this.gameObject.GetComponent<SpriteRenderer>().sprite = Progress[Progress.Length-1];
        }else if(fr != 0){
             float count = Progress.Length * fr;
            
            int cn = (int)count;
            if(cn == Progress.Length-1 && current < total){
                cn = Progress.Length -2;
                
            }
            if(cn >= Progress.Length-1){
                cn = Progress.Length-1;
            }
            Renderer.sprite = Progress[cn];
            Renderer.color = new Color(1,1,1,1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
