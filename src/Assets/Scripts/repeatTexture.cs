/*
 * Sets this object's main texture to repeat wrapping at start, so UVs beyond 0 to 1 tile it;
 * nothing happens without a renderer or texture.
 */
using UnityEngine;


public class repeatTexture : MonoBehaviour
{
    void Start()
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        if (renderer != null)
        {
            Material material = renderer.material;
            if (material != null && material.mainTexture != null)
            {
                material.mainTexture.wrapMode = TextureWrapMode.Repeat;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
