using UnityEngine;

public class TechLibrary : MonoBehaviour
{

    /// <summary>
    /// Serializable, so the tech tree can be edited as nested data in the inspector.
    /// </summary>
    [System.Serializable]
    public class Technology
    {
        public string TechName;

        public int Row;
        public int Column;
        public float Progress;
        public bool Complete;

        public ItemValue[] Items;

        public string[] RequiredTech;

    }

    /// <summary>
    /// Each ItemValue pairs an item name with a float value.
    /// </summary>
    [System.Serializable]
    public class ItemValue {

        public string ItemName;
        public float Value;

    }
    public Technology[] TechTree;
    public GameObject TechPrefab;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
