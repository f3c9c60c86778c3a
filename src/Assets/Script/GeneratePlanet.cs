using UnityEngine;

public class GeneratePlanet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Clicking this object's collider replaces the current scene with "block".
    /// </summary>
    private void OnMouseDown() {
        UnityEngine.SceneManagement.SceneManager.LoadScene("block");
    }
}
