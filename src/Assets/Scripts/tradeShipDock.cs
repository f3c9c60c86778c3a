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
    int ct = 0;
    int trgt = 0;
    public tradeMenu.SpaceMerchant merchantInfo;
    // Start is called before the first frame update
    void Start()
    {
        leave = transform.localPosition;
        tmkLeave.Stop();
    }

    public void Reset() {
        tmk.Stop();
        trgt = 0;
        ct = 0;
        merchantInfo = null;
        bgn = false;
        bgleave = false;
    }
    public void Begin() {
        if ((ct + trgt) == 0) {
            trgt = Random.Range(min, max);
            tmk.Start(1);
        }
    }
    public void Leave() {
        bgleave = true;
        docked = false;
    }
    public void BeginLeave() {
        tmkLeave.Start(60);
    }
    bool bgn = false;
    bool bgleave = false;
    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus()) {
            if (ct++ < trgt) {
                tmk.Start(1);
            } else {
                if (!docked && !bgleave) {
                    bgn = true;
                    ct = 0;
                    trgt = Random.Range(min, max);
                    tmk.Start(1);
                }
            }
        }
        if (tmkLeave.CheckStatus()) {
            Leave();
            tmkLeave.Stop();
        }

        //begin incoming traffic to the tradeship dock

        if (bgn) {
            transform.localPosition = Vector3.Lerp(transform.localPosition, dock, Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, dock) < 0.1f) {
                bgn = false;
                docked = true;
            }
        }

        if (bgleave) {
            transform.localPosition = Vector3.Lerp(transform.localPosition, leave, Time.deltaTime/25);
            if (Vector3.Distance(transform.localPosition, leave) < 0.1f) {
                bgleave = false;
                Reset();
            }
        }
    }
}
