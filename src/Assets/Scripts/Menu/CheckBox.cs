/*
 * Shows a checked or unchecked state by moving CheckObj. Checked puts it back at the local
 * position recorded in Start, and unchecked shifts it 540 back along local z. A click toggles it
 * only when changeable is set.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{
    private Vector3 origin;
    public GameObject CheckObj;
    public bool changeable;
    public bool Checked = true;
    // Start is called before the first frame update
    void Start()
    {
        // origin has to be captured before the first CheckSet, because the checked case restores
        // this saved position.
        origin = CheckObj.transform.localPosition;
        CheckSet(Checked);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CheckSet(bool check)
    {
        Checked = check;
        upd();
    }
    public void upd()
    {
        if (Checked)
        {
            CheckObj.transform.localPosition = origin;
        }
        else
        {
            CheckObj.transform.localPosition -=
                (new Vector3(0, 0, 540f));
        }
    }

    private void OnMouseDown()
    {
        if (changeable)
        {
            Checked = !Checked;
            upd();
        }
    }

}
