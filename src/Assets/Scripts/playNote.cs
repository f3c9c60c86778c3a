using UnityEngine;


public class playNote : MonoBehaviour
{
    public AudioClip audioClip;
    public GameObject Note;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown()
    {
        // All notes share the parent's AudioSource, so a new click cuts off the previous note.
        this.transform.parent.gameObject.GetComponent<AudioSource>().clip = audioClip;
        this.transform.parent.gameObject.GetComponent<AudioSource>().Play();
        Instantiate(Note, transform.parent.position + new Vector3(0, .7f, 0), Note.transform.rotation);
    }
}
