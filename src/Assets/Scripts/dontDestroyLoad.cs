using UnityEngine;

public class dontDestroyLoad : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        GameObject go = GameObject.Find("planet");
        if (go != null)
        {
            int undr = go.GetComponent<PlanetSelect>().underworld;
            if (undr < -50 && FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }
        }
    }
    void Update()
    {

    }
    public void Die()
    {
        Destroy(gameObject);
    }
}
