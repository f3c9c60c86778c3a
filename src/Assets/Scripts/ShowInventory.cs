using UnityEngine;

public class ShowInventory : MonoBehaviour
{
    public GameObject inventory;

    public GearMove gm;

    private bool show = false;

    private bool isInventory = true;
    private Transform sci;

    private Transform inventoryTR;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A mouse release over this object goes to ShowHide, which is public so other scripts can call
    /// it too.
    /// </summary>
    private void OnMouseUp() {

        ShowHide();

    }

    public void ShowHide() {

    }
}
