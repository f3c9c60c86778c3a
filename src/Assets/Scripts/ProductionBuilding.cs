using UnityEngine;

// brewing state of a production building (the barrel)
public class ProductionBuilding : MonoBehaviour
{
    // first ingredient put in - decides the brew
    public string first = "";
    // time brewed toward the next unit
    public float curTime;
    // units brewed and ready
    public int curHarvest;
    // units put in to brew (ready ones included)
    public int maxHarvest;

    // seconds to brew one unit
    private float time = 20f;

    // ingredient handed in by UsableItem
    public class Ingredient
    {
        public string ingName
        {
            get;
            set;
        }
        public int qt
        {
            get;
            set;
        }
    }

    // add an ingredient to the brew
    public void Add(Ingredient ing)
    {
        if (first == ""){
            first = ing.ingName;
        }
        maxHarvest += ing.qt;
    }

    // brew one unit at a time, up to what was put in
    void Update()
    {
        if (curHarvest < maxHarvest){
            curTime += Time.deltaTime;
            if (curTime >= time){
                curTime = 0;
                curHarvest += 1;
            }
        }
    }
}
