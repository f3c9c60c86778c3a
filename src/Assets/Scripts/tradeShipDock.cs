/*
 * Moves a trade ship between its starting local position and a fixed dock position on a random
 * schedule, and holds the merchant for that visit. Begin starts a timer restarted with 1 on each
 * firing that counts to a random 20–39, after which the ship eases into dock; BeginLeave starts a
 * 60 timer whose expiry calls Leave. The ship then eases back to where it started, and Reset
 * clears the counters and merchantInfo so the next docking gets a new merchant from tradeMenu.
 */
using UnityEngine;
using AdvancedRPG;
public class tradeShipDock : MonoBehaviour
{
    Vector3 dock = new Vector3(10.95f,11,0);
    Vector3 leave;
    public bool docked = false;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkLeave = new CustomText.TimeKeeper();
    int min = 20;
    int max = 40;
    int waited = 0;
    int waitTarget = 0;
    public tradeMenu.SpaceMerchant merchantInfo;
    // Start is called before the first frame update
    void Start()
    {
        leave = transform.localPosition;
        tmkLeave.Stop();
    }

    public void Reset() {
        tmk.Stop();
        waitTarget = 0;
        waited = 0;
        merchantInfo = null;
        arriving = false;
        leaving = false;
    }
    public void Begin() {
        // waited and waitTarget are both zero only at start or after Reset, so repeated calls
        // during a wait don't restart it.
        if ((waited + waitTarget) == 0) {
            waitTarget = Random.Range(min, max);
            tmk.Start(1);
        }
    }
    public void Leave() {
        leaving = true;
        docked = false;
    }
    public void BeginLeave() {
        tmkLeave.Start(60);
    }
    bool arriving = false;
    bool leaving = false;
    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus()) {
            // The comparison uses the value before the increment: with waitTarget 20 the timer
            // restarts on 20 firings and the 21st starts an arrival. If the ship is docked or
            // leaving then, the timer is not restarted here.
            if (waited++ < waitTarget) {
                tmk.Start(1);
            } else {
                if (!docked && !leaving) {
                    arriving = true;
                    waited = 0;
                    waitTarget = Random.Range(min, max);
                    tmk.Start(1);
                }
            }
        }
        if (tmkLeave.CheckStatus()) {
            Leave();
            tmkLeave.Stop();
        }

        //begin incoming traffic to the tradeship dock

        if (arriving) {
            // Moving a Time.deltaTime fraction of the remaining gap each frame slows the ship as
            // it nears the dock, so the 0.1 threshold is needed to finish the approach.
            transform.localPosition = Vector3.Lerp(transform.localPosition, dock, Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, dock) < 0.1f) {
                arriving = false;
                docked = true;
            }
        }

        if (leaving) {
            // Uses a 25 times smaller fraction than arrival, so departure is much slower; on
            // reaching the start, Reset clears merchantInfo and the counters for the next visit.
            transform.localPosition = Vector3.Lerp(transform.localPosition, leave, Time.deltaTime/25);
            if (Vector3.Distance(transform.localPosition, leave) < 0.1f) {
                leaving = false;
                Reset();
            }
        }
    }
}
