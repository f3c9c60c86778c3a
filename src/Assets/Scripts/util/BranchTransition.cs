using UnityEngine;

public class BranchTransition : MonoBehaviour
{
    private int spri;
    private int c = 0;
    public Sprite[] sprites;
    private CustomText.TimeKeeper tm = new CustomText.TimeKeeper();

    public void SetSprite(int i)
    {
        if(i > -1 && i < sprites.Length)
        {
            spri = i;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        tm.Start(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        if(spri > c)
        {
            if (tm.CheckStatus())
            {
                c++;
                this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[c];
                tm.Start(0.1f);
            }
        }

        
    }
}
