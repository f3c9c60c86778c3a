using UnityEngine;

public class EyeChange : MonoBehaviour
{

    public Sprite[] eyes;

    public GameObject RightEye;
    public GameObject LeftEye;

    int count;
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames, not time: the sprite changes every 101 frames, and both eyes always get
        // the same one.
        if(count++ >= 100)
        {
            count = 0;
            SetEyesRandom();
        }
       
    }

    void SetEyesRandom()
    {
        int n = UnityEngine.Random.Range(0, eyes.Length);

        RightEye.GetComponent<SpriteRenderer>().sprite = eyes[n];
        LeftEye.GetComponent<SpriteRenderer>().sprite = eyes[n];
    }
}
