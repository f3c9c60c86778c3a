/*
 * Keeps its object alive across scene loads. The exception is when an object named "planet" has an
 * underworld value below -50 and another copy of this component already exists; then this copy
 * destroys itself. Die lets other code remove the object.
 */
using UnityEngine;

public class dontDestroyLoad : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        GameObject planet = GameObject.Find("planet");
        if (planet != null)
        {
            int underworld = planet.GetComponent<PlanetSelect>().underworld;
            // The count includes this object, so a value above 1 means there is at least one other
            // copy.
            if (underworld < -50 && FindObjectsOfType(GetType()).Length > 1)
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
