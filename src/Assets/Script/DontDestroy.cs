using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Keeps this object alive across scene loads until Die destroys it.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad (gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Die() {
        Destroy(gameObject);
    }
}
