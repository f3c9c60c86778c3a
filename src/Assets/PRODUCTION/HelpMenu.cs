using UnityEngine;

public class HelpMenu : MonoBehaviour
{
    // Start is called before the first frame update
    public string[] Text;
    public Sprite[] NextSprite;
    public SpriteRenderer spr;
    int page = 0;
    public CustomText ct;
    void Start()
    {
        
    }

    private void OnMouseDown()
    {
        // Text and NextSprite share the page index, so NextSprite needs at least as many entries
        // as Text. The page wraps to 0 after the last one.
        ct.Text = Text[page];
        ct.Reset();
        spr.sprite = NextSprite[page++];
        if(page >= Text.Length)
        {
            page = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
