using UnityEngine;
using UnityEngine.SceneManagement;
public class toscene : MonoBehaviour
{
    /// <summary>
    /// Scene loaded on click; prologue overwrites this after spawning its prompt.
    /// </summary>
    public string Scene = "Planet";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseDown() {

        SceneManager.LoadScene(Scene);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
