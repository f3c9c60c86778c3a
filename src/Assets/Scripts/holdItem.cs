using UnityEngine;

public class holdItem : MonoBehaviour
{
    public MouseItem mi;
    // Start is called before the first frame update
    void Start()
    {
        // Marks the mouse item as held as soon as this spawns. A MouseItem must already exist in
        // the scene.
        mi = FindObjectOfType<MouseItem>();
        mi.hold = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseUp()
    {
    }
}
