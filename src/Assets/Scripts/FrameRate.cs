using UnityEngine;

public class FrameRate : MonoBehaviour
{
    public CustomText ct;
    int frame = 60;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = frame;
        ct.Text = frame.ToString();
        ct.Reset();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Cycles 60, 90, 120, 30, 60. At 120 the test fails, so it wraps to 30.
    /// </summary>
    private void OnMouseDown()
    {
        if(frame < 120)
        {
            frame += 30;
        }
        else
        {
            frame = 30;
        }

        Application.targetFrameRate = frame;

        ct.Text = frame.ToString();
        ct.Reset();
    }
}
