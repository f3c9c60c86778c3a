using UnityEngine;

public class StartSceneAbyse : MonoBehaviour
{
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnMouseDown()
    {
        FindObjectOfType<AbyssScene>().Begin();
        // The parent is destroyed 0.33 s after the click starts the abyss scene.
        tmk.Start(0.33f);
    }
    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
