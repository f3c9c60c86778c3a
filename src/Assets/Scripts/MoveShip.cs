using UnityEngine;


using UnityEngine.SceneManagement;

public class MoveShip : MonoBehaviour
{
    public AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
       
        LoadSpecific load = FindObjectOfType<LoadSpecific>();
        if (load != null)
        {
            load.pirate = true;
        }

    }

    // Update is called once per frame
    void Update()
    {

        transform.position = transform.position + new Vector3(0.1f, 0, 0);//move beyond bounds
        audioSource.volume = audioSource.volume - 0.0035f;
        // Moves 0.1 units per frame, so speed depends on frame rate. Once x passes 17, the Planet
        // scene loads.
        if (transform.position.x > 17f)
        {
            SceneManager.LoadScene("Planet");
        }
    }
}
