using UnityEngine;

public class colorOnMouseOver : MonoBehaviour
{
    SpriteRenderer spriteR;
    // Start is called before the first frame update
    void Start()
    {
        spriteR = gameObject.GetComponent<SpriteRenderer>();
        spriteR.color = Color.gray;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseUp()
    {
        // SaleItem must sit on the grandparent.
        gameObject.transform.parent.parent.GetComponent<SaleItem>().BuySell();
    }
    void OnMouseOver()
    {
        // Green while hovered, gray otherwise.
        spriteR.color = Color.green;
    }
    void OnMouseExit()
    {
        spriteR.color = Color.gray;
    }
}
