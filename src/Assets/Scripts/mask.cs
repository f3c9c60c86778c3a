/*
 * Switches every child SpriteRenderer to show only inside a sprite mask. It does this 0.025
 * seconds after start and again 2.5 seconds later, so renderers added to the children in between
 * are masked too.
 */
using UnityEngine;

public class mask : MonoBehaviour
{
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmk2 = new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
        tmk.Start(0.025f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            SpriteRenderer[] allRenderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

            foreach (SpriteRenderer sp in allRenderers)
            {
                sp.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }

            tmk2.Start(2.5f);

            tmk.Stop(true);
        }

        if (tmk2.CheckStatus())
        {
            SpriteRenderer[] allRenderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

            foreach (SpriteRenderer sp in allRenderers)
            {
                sp.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }

            tmk2.Stop(true);
        }
    }
}
