/*
 * A click copies Task into the hut's TaskAssignment, then calls CloseXobj.
 */
using UnityEngine;

public class SetFairyTask : MonoBehaviour
{
    public FairyHut hut;
    public string Task = "none";

    void OnMouseDown()
    {
        hut.TaskAssignment = Task;
        new XObject().CloseXobj();
    }
}
