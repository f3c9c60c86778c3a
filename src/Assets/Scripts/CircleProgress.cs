/*
 * Shows a progress ring by choosing one sprite from Progress in proportion to current/total. Setup
 * also fetches the renderer, so nothing shows until it has been called.
 */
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
        // A fraction of zero leaves the renderer fully transparent. Above 1 it shows the last
        // sprite.
        float fraction = current/total;
        if(fraction > 1){
             Renderer.color = new Color(1,1,1,1);
            this.gameObject.GetComponent<SpriteRenderer>().sprite = Progress[Progress.Length-1];
        }else if(fraction != 0){
             float count = Progress.Length * fraction;
            
            int index = (int)count;
            // Keeps the final sprite for true completion. With 10 sprites and 9.5 of 10, count is
            // 9.5 and the index is 9, which is pulled back to 8. At exactly 10 of 10, count is 10,
            // and the clamp below brings it to 9.
            if(index == Progress.Length-1 && current < total){
                index = Progress.Length -2;
                
            }
            if(index >= Progress.Length-1){
                index = Progress.Length-1;
            }
            Renderer.sprite = Progress[index];
            Renderer.color = new Color(1,1,1,1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
