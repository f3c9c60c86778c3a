using UnityEngine;

public class HelpMenu : MonoBehaviour
{
    // Start is called before the first frame update
    public string[] Text;
    public Sprite[] NextSprite;
    public SpriteRenderer spr;
    int val = 0;
    public CustomText ct;
    void Start()
    {
        
    }

    private void OnMouseDown()
    {
        ct.Text = Text[val];
        ct.Reset();
        spr.sprite = NextSprite[val++];
        if(val >= Text.Length)
        {
            val = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
