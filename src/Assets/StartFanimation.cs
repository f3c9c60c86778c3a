using UnityEngine;

public class StartFanimation : MonoBehaviour
{
    public factoryStart fstart;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A mouse release here starts factoryStart's Begin_2.
    /// </summary>
    private void OnMouseUp() {

        fstart.Begin_2();
    }


}
