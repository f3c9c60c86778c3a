/*
 * Keeps research flags in two parallel arrays matched by index: CheckResearch gives the first
 * matching name's flag, or false when none matches; SetResearch sets that flag and ignores unknown
 * names.
 */
using UnityEngine;

public class researchStatus : MonoBehaviour
{
    public string[] researchNames;
    public bool[] status;

    public bool CheckResearch(string techName)
    {
        for (int i = 0; i < researchNames.Length; i++)
        {
            if (researchNames[i] == techName)
            {
                return status[i];
            }
        }
        return false;
    }

    public void SetResearch(string techName)
    {
        for (int i = 0; i < researchNames.Length; i++)
        {
            if (researchNames[i] == techName)
            {
                status[i] = true;
                return;
            }
        }
    }
}
