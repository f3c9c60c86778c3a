/*
 * Runs a side-scrolling flight: the ship keeps a fixed x and moves toward the last right-button
 * cursor height, clamped to −4.5..1, while the star field slides left and loops. A TimeKeeper
 * started with 20 is restarted with −20 every frame once no ShotInterval objects remain; when it
 * reports done, completeScreen flies the ship off to the right and loads the Planet scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdvancedRPG;

public class flyShip : MonoBehaviour
{
    public GameObject Ship;
    public GameObject stars;
    public float speed = .1f;
    Vector3 vpt;
    Vector2 mouseClick;
    public float x = -7.22f;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    Vector3 org;
    // Start is called before the first frame update
    void Start()
    {
        org = stars.transform.position;
        tmk.Start(20);
    }

    // Update is called once per frame
    void Update()
    {
        if (Ship != null) {
            if (FindObjectsOfType<ShotInterval>().Length == 0) {
                tmk.Start(-20);
            }
            if (tmk.CheckStatus()) {
                completeScreen();
                return;
            }
            // vpt changes only while the right button is held, so the ship keeps heading for the
            // last target; before any click it aims at height 0.
            if (Input.GetMouseButton(1)) {
                mouseClick = Input.mousePosition;
                vpt = Camera.main.ScreenToWorldPoint(new Vector3(mouseClick.x, mouseClick.y, 10));
            }
            vpt.x = x;
            if (vpt.y > 1f) vpt.y = 1f;
            if (vpt.y < -4.5f) vpt.y = -4.5f;
            if (Ship.transform.position.x < 7.0f) {
                Ship.transform.position = Vector3.MoveTowards(Ship.transform.position, new Vector3(vpt.x, vpt.y, Ship.transform.position.z), speed * Time.deltaTime);
            }
            // The stars move left 4 units per second and snap back to their start once 8.2 or more
            // away, which makes the scroll loop.
            if (Vector3.Distance(stars.transform.position, org) < 8.2) {
                stars.transform.position -= stars.transform.right * Time.deltaTime * 4;
            } else {
                stars.transform.position = org;
            }
        }
    }
    public void completeScreen() {
        // Called every frame once the timer is done, at twice the steering speed and at the last
        // steering height; the scene loads once x passes 11.
        Ship.transform.position = Vector3.MoveTowards(Ship.transform.position, new Vector3(12, vpt.y, Ship.transform.position.z), speed * Time.deltaTime*2);
        if (Ship.transform.position.x > 11) {
            SceneManager.LoadScene("Planet");
        }
    }
    private void OnMouseDown() {

    }
}
