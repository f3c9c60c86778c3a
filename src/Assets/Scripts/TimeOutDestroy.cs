using UnityEngine;

public class TimeOutDestroy : MonoBehaviour
{
    private CustomText.TimeKeeper tmk=new CustomText.TimeKeeper();
    // Start is called before the first frame update
    void Start()
    {
        tmk.Start(0.4f);
    }

    // Update is called once per frame
    void Update()
    {
        // At 0.5 × deltaTime per frame only a slight fade happens before removal at 0.4 s.
        gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(gameObject.GetComponent<SpriteRenderer>().color, Color.clear, 0.5f * Time.deltaTime);
        if (tmk.CheckStatus())
        {
            Destroy(gameObject);
        }
    }
}
