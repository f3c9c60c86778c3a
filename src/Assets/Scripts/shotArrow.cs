using UnityEngine;

/// <summary>
/// A projectile that raycasts ahead each physics step, damages the first matching tag, and dies
/// when its 2.5 s timer runs out.
/// </summary>
public class shotArrow : MonoBehaviour
{
    public bool shot = false;
    public bool aim = false;
    public float speed = 7.5f;
    public float Damage = 0.0f;
    public int overlyr = -1;
    public string[] hitsTag;
    public int reach = 3;
    // sound
    public AudioClip deal;
    public Vector3 trg = new Vector3(0, 0, 0);
    // more hit-related settings for the arrow shooter
    public bool AdvancedOpt = false;
    public GameObject DestroyObj;
    public Vector3 gravity = new Vector3(0, 0, 0);
    public float offz = -1.0f;

    // private
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

    // Start is called before the first frame update
    void Start()
    {
        // faster movement drop //
        if (aim){
            // Aimers get the same lifetime but keep their spawn rotation.
            tmk.Start(2.5f);
        }
        // regular slow falling //
        else if (shot){
            // angle work --- angle is off beyond 90 degrees // fixxed using polarity check
            Vector3 ply = GameObject.Find("Body").transform.position;

            tmk.Start(2.5f);
            float ang = MouseAngle(ply, gameObject.transform.position);
            // The -90 turns local +x away from the Body. For an arrow right of the player,
            // MouseAngle gives 90, so z is 0 and +x faces right.
            gameObject.transform.eulerAngles = (new Vector3(0f, 0f, ang - 90));
        }

        // custom layer adjustment - overrides new start 
        if (overlyr != -1){
            // angle work --- angle is off beyond 90 degrees // fixxed using polarity check
            Vector3 ply = GameObject.Find("Body").transform.position;

            tmk.Start(2.5f);
            float ang = MouseAngle(ply, gameObject.transform.position);
            // Without the -90 offset, local up faces the Body, and this rotation replaces the one
            // set above.
            gameObject.transform.eulerAngles = (new Vector3(0f, 0f, ang));
        }
    }

    // called every physics step
    void FixedUpdate()
    {
        if (shot){
            // The ray starts offz along z from the position, follows local forward for reach
            // units, and tests layerMask only.
            RaycastHit hit, hit1;

            // Each shift builds a single-layer mask: layer 8 by default, 9 for aimers, or overlyr
            // when set.
            int layerMask = (1 << 8);
            if (aim == true){
                layerMask = (1 << 9);
            }

            // custom layer adjustment - overrides
            if (overlyr != -1){
                layerMask = (1 << overlyr);
            }

            // real work
            if (Physics.Raycast(gameObject.transform.position + new Vector3(0, 0, offz), gameObject.transform.forward, out hit, reach, layerMask)){
                // disperse check
                for (int i = 0; i < hitsTag.Length; i++){
                    // check for similar tags to array
                    if (hit.transform.tag == hitsTag[i]){
                        // deal damage to child
                        UnitHealth isUnit = hit.transform.gameObject.GetComponent<UnitHealth>();

                        // deal damage - not a unit
                        if (isUnit != null){
                            isUnit.DealDamage(Damage);
                        }
                        else{
                            // Non-unit targets route damage through shotHit instead.
                            FindObjectOfType<shotHit>().DealDamage(Damage, true);
                        }

                        // destory me
                        Destroy(gameObject);
                        // Destroy is deferred to the end of the frame, so Dealit still runs and
                        // the tag loop continues. A tag listed twice in hitsTag deals damage
                        // twice.
                        Dealit();
                    }
                }
            }

            // random hit detector - 0.1 range
            if (AdvancedOpt)
            {
                // A 0.1-unit ray along world +z against all layers; anything not tagged Player
                // spawns DestroyObj and ends the arrow.
                if (Physics.Raycast(gameObject.transform.position, new Vector3(0, 0, 1), out hit1, 0.1f)){
                    if (hit1.transform.tag != "Player"){
                        Instantiate(DestroyObj, gameObject.transform.position, DestroyObj.transform.rotation);
                        Destroy(gameObject);
                    }
                }
            }

            // extra speedup - for aimers
            if (aim){
                // Only aimers are moved here, along trg scaled by speed.
                gameObject.transform.position += trg * Time.deltaTime * speed;

                // arc style travel
                if (AdvancedOpt){
                    // gravity persists on this arrow, so its y drops by 1.2 per second. After 2 s
                    // it is 2.4 lower than at spawn.
                    gravity.y -= 1.2f * Time.deltaTime;
                    gameObject.transform.position += gravity * Time.deltaTime * speed;
                }

            }

            // dest based on time
            if (tmk.CheckStatus()){
                // Removes the arrow when the 2.5 s timer set in Start expires.
                Destroy(gameObject);
            }
        }
    }

    // sound // 
    public void Dealit()
    {
        if (deal != null)
        {
            // Requires a "SoundFX" object with an AudioSource; its clip is replaced on every hit.
            GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = deal;
            GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();
        }

        // dust explode 
        if(AdvancedOpt){
            // instantiate
            Instantiate(DestroyObj, gameObject.transform.position, DestroyObj.transform.rotation);
        }
    }

    // new mouse angle work //
    public float MouseAngle(Vector3 plyer, Vector3 arrow)
    {
        // Returns the counterclockwise angle in degrees from +y to the direction toward plyer, in
        // the range 0..360. E.g. plyer left of the arrow gives 90 and plyer below it gives 180.
        float angle = 0f;

        Vector2 objPos = new Vector2(plyer.x, plyer.y) - new Vector2(arrow.x, arrow.y);
        angle = Mathf.Atan2(objPos.x, objPos.y);

        // polarity check
        float finAng = angle * Mathf.Rad2Deg;
        if (finAng > 0){
            angle = 360f - finAng;
        }
        else{
            angle = (finAng) * -1f;
        }

        return angle;
    }



}
