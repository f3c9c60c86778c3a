/*
 * Scales this bar's x to the dragon's UnitHealth fraction every 0.33 s. Once that component is
 * gone, it destroys the SpawnMany spawner and then itself.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
    public float CurrentValue;
    public float MaxValue;
    public float Percent;
    public Transform show;
    public UnitHealth health;

	void Start () {
        health = FindObjectOfType<DragonMove>().gameObject.GetComponent<UnitHealth>();
        if (health != null)
        {
            MaxValue = health.maxHealth;
            CurrentValue = health.cHealth;
            // For example, cHealth 30 of maxHealth 120 gives Percent 0.25 and an x scale of 0.25.
            Percent = CurrentValue / MaxValue;
            show.localScale = new Vector3(Percent, 1,1);
            tmk.Start(0.01f);
        }
    }

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	void Update () {
		if(tmk.CheckStatus())
        {
            if(health!=null)
            {
                MaxValue = health.maxHealth;
                CurrentValue = health.cHealth;
                Percent = CurrentValue / MaxValue;
                show.localScale = new Vector3(Percent, 1, 1);
                tmk.Start(0.33f);
            }
            else
            {
                // health tests as null once its object is destroyed, so the dragon's death ends
                // both the spawner and the bar.
                SpawnMany spawner = FindObjectOfType<SpawnMany>();
                if(spawner!=null)
                {
                    Destroy(spawner.gameObject);
                }
                Destroy(this.gameObject);
            }
        }
	}
}
