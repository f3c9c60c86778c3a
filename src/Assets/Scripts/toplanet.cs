using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
public class toplanet : MonoBehaviour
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

        // With a save file in the temp folder, the Ask prompt is shown instead of loading Planet
        // directly.
        if(File.Exists(FindObjectOfType<LoadSpecific>().folderTemp + "player.falData")) {

            UsableItem u = new UsableItem();
            u.CloseXobj();

          Instantiate(Ask,  new Vector3(0,0,-12) , Ask.transform.rotation);

        }else {
        SceneManager.LoadScene("Planet");
        }
    }
}
