/*
 * Moves a health marker. Ycord runs from its starting value at zero health down to 0 at full
 * health. Every Speed seconds, the marker shifts 0.1 right, lerps toward Ycord and jumps back to
 * origin once it strays more than Distance. SetHealth adds to cHealth with a cap at shotHit.maxhp,
 * while SetStaticHealth sets cHealth and leaves the Ycord update to the next tick.
 */
using UnityEngine;

public class heartLevel : MonoBehaviour{

    public float Distance = 1f;
    public float Speed = 1f;
    public float Ycord = 1f;
    private float orgnY;
    public float cHealth;
    public float MaxHealth;

    private Vector3 origin;
    private CustomText.TimeKeeper tm;

    shotHit sh;

    public bool runOnce;
    public void SetHealth(float h) {
        MaxHealth = sh.maxhp;
        cHealth += h;
        if (cHealth > MaxHealth) {
            cHealth = MaxHealth;
        }

        // The formula is Ycord = orgnY × (1 − cHealth/MaxHealth). For example, orgnY 1, cHealth 30
        // and MaxHealth 100 give 0.7.
        Ycord = orgnY + ( -orgnY * (cHealth / MaxHealth));
    }
    public void SetStaticHealth(float h) {
        cHealth = h;
        runOnce = true;
    }
    /// <summary>
    /// Start needs a shotHit in the scene and takes MaxHealth from it.
    /// </summary>
    void Start() {
        sh = FindObjectOfType<shotHit>();
        MaxHealth = sh.maxhp;
        orgnY = Ycord;
        origin = transform.localPosition;
        tm = new CustomText.TimeKeeper();
        transform.localPosition = new Vector3(transform.localPosition.x, Ycord, transform.localPosition.z);
        tm.Start(Speed);
    }
    void Update() {
        if (tm.CheckStatus()) {
            transform.localPosition += new Vector3(0.1f, 0, 0); //notice the shift
            // The lerp uses Speed as t, which Vector3.Lerp clamps to 0–1, so a Speed of 1 or more
            // moves straight to Ycord.
            transform.localPosition = Vector3.Lerp(transform.localPosition,
                                                   new Vector3(transform.localPosition.x, Ycord, transform.localPosition.z),
                                                   Speed);
            if (Vector3.Distance(transform.localPosition, origin) > Distance) {
                transform.localPosition = origin;
            }
            // origin takes the current height, so the next Distance check mostly measures the
            // accumulated rightward drift.
            origin = new Vector3(origin.x, transform.localPosition.y, origin.z);
            //If there was an update
            if (runOnce) {
                if (cHealth > sh.maxhp) { cHealth = sh.maxhp; }
                Ycord = orgnY + (-orgnY * (cHealth / sh.maxhp));
                runOnce = false;
            }
        tm.Start(Speed);
        }
    }
}
