/*
 * Sways a water texture back and forth by swinging its offset over time.
 */
using UnityEngine;

public class scrollWater : MonoBehaviour
{
    private float tm;
    public float scrollSpeed = 0.0002f;
    public float scrollSpeed2 = 0.0002f;
    public string TexMap = "_MainTex";
    float step = 0.01f;
    private int frams;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update() {
    }

    void FixedUpdate()
    {
        // Runs every fifth FixedUpdate, as frams counts 0 to 4 before resetting.
        if (frams++ > 3) {
            tm = tm + step;
            // tm bounces between roughly ±0.3 in steps of 0.01, so the offset swings by about 0.3
            // times the scroll speed.
            if (tm > 0.3f) { step *= -1; }
            if (tm < -.3f) { step *= -1; }
            float offset = tm * scrollSpeed;
            float offset2 = tm * scrollSpeed2;
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the material are not shifted.
            this.gameObject.GetComponent<Renderer>().material.SetTextureOffset(TexMap, new Vector2(offset2, -offset));
            frams = 0;
        }
    }
}
