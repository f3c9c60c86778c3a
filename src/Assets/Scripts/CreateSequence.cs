/*
 * Spawns one copy of each prefab in objects at this spawner's position and rotation and gives each
 * the shared Scale and Clr tint. Each copy's expand rate is multiplied by ExpandScale. The spawner
 * then destroys itself after 0.7 seconds.
 */
using UnityEngine;

public class CreateSequence : MonoBehaviour
{
    public float ExpandScale=0.1f;
    public GameObject[] objects;
    public Vector3 Scale;
    public Color Clr = Color.white;
    // Start is called before the first frame update
    void Start()
    {
        Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        for(int i=0;i<objects.Length;i++)
        {
            GameObject shine = Instantiate(objects[i], transform.position, transform.rotation);
            shine.transform.localScale = Scale;
            // This multiplies the copy's own ExpandRate, so a prefab rate of 0.1 with ExpandScale
            // 0.1 grows 0.01 per frame. Each prefab needs DestructionPop and SpriteRenderer.
            shine.GetComponent<DestructionPop>().ExpandRate *= ExpandScale;
            shine.GetComponent<SpriteRenderer>().color = Clr;
        }
        Destroy(gameObject, 0.7f);
    }
}
