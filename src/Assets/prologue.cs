using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
public class prologue : MonoBehaviour
{
    public GameObject Ask;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseUp() {

        // A save file in the temp folder brings up the Ask prompt, with its toscene redirected to
        // factory, the same scene as the direct path.
        if(File.Exists(FindObjectOfType<LoadSpecific>().folderTemp + "player.falData")) {
            UsableItem u = new UsableItem();
            u.CloseXobj();
          toscene t =  Instantiate(Ask,  new Vector3(0,0,-12) , Ask.transform.rotation).GetComponentInChildren<toscene>();
          t.Scene = "factory";

        }else {
        SceneManager.LoadScene("factory");
        }
    }
}
