/*
 * Sets this sprite to match the type string of PlanetSelect.ChosenPlanet, checking four types. Any
 * other type keeps the current sprite.
 */
using UnityEngine;

public class planets : MonoBehaviour {
    public Sprite ww;
    public Sprite earth;
    public Sprite giant;
    public Sprite rocky;

    PlanetSelect pls;
    void Start() {
        pls = FindObjectOfType<PlanetSelect>();
        if (pls != null) {
            if (pls.ChosenPlanet.type == "Water World") {
                gameObject.GetComponent<SpriteRenderer>().sprite = ww;
            }
            if (pls.ChosenPlanet.type == "Earth Like") {
                gameObject.GetComponent<SpriteRenderer>().sprite = earth;
            }
            if (pls.ChosenPlanet.type == "Gas Giant") {
                gameObject.GetComponent<SpriteRenderer>().sprite = giant;
            }
            if (pls.ChosenPlanet.type == "Rocky") {
                gameObject.GetComponent<SpriteRenderer>().sprite = rocky;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        // Until a PlanetSelect exists, Start is retried every frame. Once one is found, the sprite
        // is not chosen again.
        if (pls == null) { Start(); }
    }
}
