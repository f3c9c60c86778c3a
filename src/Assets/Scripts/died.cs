using UnityEngine;
using UnityEngine.SceneManagement;

public class died : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Persistent objects are removed as soon as this appears, so the intro scene starts
        // without them.
        DestroyDont();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseUp()
    {
        // LoadSpecific must exist here, or this throws before the scene loads.
        FindObjectOfType<LoadSpecific>().Del();
        SceneManager.LoadScene("intro");
    }

    public void DestroyDont()
    {
        dontDestroyLoad[] dst = FindObjectsOfType<dontDestroyLoad>();
        DontDestroy[] dsts = FindObjectsOfType<DontDestroy>();
        for (int i = 0; i < dst.Length; i++)
        {
            dst[i].Die();
         }
        for (int i = 0; i < dsts.Length; i++)
        {
            dsts[i].Die();
        }
    }
}
