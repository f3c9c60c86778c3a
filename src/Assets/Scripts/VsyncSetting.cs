using UnityEngine;

public class VsyncSetting : MonoBehaviour
{
    public CustomText ct;
    int sync = 1;

    // Start is called before the first frame update
    void Start()
    {
        ct.Text = sync.ToString();
        ct.Reset();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void OnMouseDown()
    {
        // rotate sync 0 - 4
        if(sync < 4){
            // Cycles 1, 2, 3, 4, 0. A vSyncCount of 0 turns vsync off, and n waits n vertical
            // blanks per frame.
            sync++;
        }else{
            sync = 0;
        }

        // set settings
        QualitySettings.vSyncCount = sync;
        ct.Text = sync.ToString();
        ct.Reset();
    }
}
