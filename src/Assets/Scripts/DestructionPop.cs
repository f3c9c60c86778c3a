/*
 * Makes a sprite grow by ExpandRate, drift by Movement and, when RotateRate is positive, spin on
 * every frame. It fades at the same time and is destroyed once its alpha falls below 0.01.
 */
using UnityEngine;

public class DestructionPop : MonoBehaviour
{
    public float ExpandRate = 0.1f;
    public float FadeRate = 0.1f;
    public float RotateRate;
    public SpriteRenderer rend;
    public Vector3 Movement;
    private Color c;
    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<SpriteRenderer>();
        c = rend.color;
    }

    // Update is called once per frame
    void Update()
    {
        // This checks the alpha written on the previous frame, and Destroy only takes effect at
        // the end of the frame, so the rest of this update still runs.
        if (rend.color.a < 0.01f)
        {
            Destroy(gameObject);
        }
        // The fade is scaled by 60*deltaTime, so FadeRate is the alpha lost per frame at 60 fps:
        // 0.1 empties an alpha of 1 in about ten frames. Growth and movement are per frame and not
        // time-scaled.
        c.a -= FadeRate*(60*Time.deltaTime);
        rend.color = c;
        transform.localScale += new Vector3(ExpandRate, ExpandRate, ExpandRate);
        transform.position += Movement;
        if (RotateRate > 0)
        {
            transform.Rotate(0f, 0f, RotateRate * Time.deltaTime, Space.Self);
        }
    }
}
