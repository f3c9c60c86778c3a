/*
 * Steps the sprite forward one frame per 0.1-second timer expiry until it reaches the index chosen
 * by SetSprite. It never steps backward, and SetSprite ignores indices outside sprites.
 */
using UnityEngine;

public class BranchTransition : MonoBehaviour
{
    private int target;
    private int current = 0;
    public Sprite[] sprites;
    private CustomText.TimeKeeper tm = new CustomText.TimeKeeper();

    public void SetSprite(int i)
    {
        if(i > -1 && i < sprites.Length)
        {
            target = i;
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
        if(target > current)
        {
            // Example: from current 0 and target 3, sprites 1, 2 and 3 show one per timer expiry.
            // Index 0 is never assigned here.
            if (tm.CheckStatus())
            {
                current++;
                this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[current];
                tm.Start(0.1f);
            }
        }

        
    }
}
