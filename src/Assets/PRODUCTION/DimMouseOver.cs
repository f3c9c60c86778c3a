using UnityEngine;

public class DimMouseOver : MonoBehaviour
{
    public Color c;
    /// <summary>
    /// Holds the parent's colour from Start, which is restored on exit. The parent needs a
    /// SpriteRenderer.
    /// </summary>
    Color Org;
    // Start is called before the first frame update
    void Start()
    {
        Org = transform.parent.GetComponent<SpriteRenderer>().color;
    }

    private void OnMouseOver()
    {
        transform.parent.GetComponent<SpriteRenderer>().color = c;
    }

    private void OnMouseExit()
    {
        transform.parent.GetComponent<SpriteRenderer>().color = Org;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
