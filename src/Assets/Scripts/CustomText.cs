/*
 * Lays out a string as sprite glyphs, one child object per character, either all at once or one
 * character every DrawSpeed seconds, and reacts when a timed pass reaches the end. Start sets up
 * colour, scale and spacing, then either draws at once or starts the TimeKeeper. Update polls that
 * timer and calls DrawText, which gets each glyph sprite from a scene TextLibrary and moves an x/y
 * pen kept in fields. Reset destroys the glyph children, rewinds ind, x and y, and clears
 * WaitForReset so Update draws again; its overloads also move named scene objects in z and retext
 * their CustomText children. When a timed pass ends, replay starts it over; otherwise a primary
 * instance uses scName to bring certain scene objects forward once per pass.
 */
using UnityEngine;

public class CustomText : MonoBehaviour
{
    /// <summary>
    /// Scales only the line step: a '|' moves the pen down by distance * 1.1 * yScale, so with the
    /// defaults each new line drops 0.55 * 1.1 * 1.4 = 0.847 units.
    /// </summary>
    public float yScale =1.4f;
    /// <summary>
    /// Horizontal pen advance per glyph in local units; Start multiplies it by scale.x once.
    /// </summary>
    public float distance = 0.55f;
    /// <summary>
    /// Each instance must carry a SpriteRenderer, because DrawText sets sprite, colour, sorting and
    /// masking through GetComponent.
    /// </summary>
    public GameObject spritePrefab;
    /// <summary>
    /// '|' starts a new line and ' ' only advances the pen; every other character becomes one
    /// glyph.
    /// </summary>
    public string Text;
    /// <summary>
    /// Seconds between characters in timed mode; 0 selects instant mode, where one DrawText call
    /// lays out the whole text.
    /// </summary>
    public float DrawSpeed;
    public string layer = "Default";
    /// <summary>
    /// When a timed pass ends, the glyphs are cleared and the text starts over, and the primary
    /// end-of-text actions are skipped.
    /// </summary>
    public bool replay = false;
    public bool SpriteMask = false;
    /// <summary>
    /// Chooses which scene objects a primary instance moves when its timed pass ends; a name
    /// matching no branch moves nothing.
    /// </summary>
    public string scName = "f1";
    /// <summary>
    /// In timed mode this plays one of clips A to G on each even character index; it needs an
    /// AudioSource on this same object.
    /// </summary>
    public bool Sound = false;
    public bool primary;
    /// <summary>
    /// While true, Update neither advances timed drawing nor redraws in instant mode; only Reset
    /// clears it.
    /// </summary>
    public bool WaitForReset;
    public bool mouseReplay;
    /// <summary>
    /// Start replaces any colour whose alpha is below 0.1 with this black.
    /// </summary>
    public Color textc = new Color(0, 0, 0, 255);
    /// <summary>
    /// The localScale given to each glyph; Start turns a non-positive x into (1,1,1).
    /// </summary>
    public Vector3 scale;
    public int vl;

    /// <summary>
    /// Pen position relative to this object's position; every Reset puts it back to 0,0.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// Set when a timed pass draws, cleared after the primary end-of-text actions, so those actions
    /// run once per pass even though Update keeps calling DrawText past the end.
    /// </summary>
    private bool drawnSinceReset = false;



    /// <summary>
    /// Index of the next character in timed mode; Update keeps incrementing it past Text.Length
    /// while the timer runs, which is what OnMouseOver tests.
    /// </summary>
    private int ind = 0;
    private TimeKeeper tk = new TimeKeeper();

    /// <summary>
    /// DrawText picks among these by glyph index modulo 7: 0 gives A and 6 gives G.
    /// </summary>
    public AudioClip A;
    public AudioClip B;
    public AudioClip C;
    public AudioClip D;
    public AudioClip E;
    public AudioClip F;
    public AudioClip G;

    private TextLibrary library;
    // Use this for initialization
    void Start()
    {
        // The whole colour is replaced, not just its alpha, so a faint custom colour becomes
        // black.
        if (textc.a < 0.1f)
        {
            textc = new Color(0, 0, 0, 255);
        }
        // Looked up once here; DrawText needs it for every glyph.
        library = FindObjectOfType<TextLibrary>();
        if (scale.x <= 0)
        {
            scale = new Vector3(1, 1, 1);
        }
        // Applied only once, so a later SetScale changes glyph size but not spacing; with scale.x
        // 0.8 the default 0.55 becomes 0.44.
        distance *= scale.x;
        // Instant mode draws now and sets WaitForReset so Update does not draw the same text
        // again.
        if (DrawSpeed == 0)
        {
            DrawText();
            WaitForReset = true;
            return;
        }
        // The first character appears once DrawSpeed seconds have passed.
        tk = new TimeKeeper();
        tk.Start(DrawSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        // Each time the timer elapses, one character is drawn, the timer restarts and ind moves
        // on; with DrawSpeed 0.1 a ten-character text takes about one second.
        if (DrawSpeed != 0 && WaitForReset == false)
        {
            if (tk.CheckStatus())
            {
                DrawText();
                tk.Start(DrawSpeed);
                ind++;
            }
        }
        // Reached after a Reset in instant mode: the whole text is drawn once more.
        if (DrawSpeed == 0 && WaitForReset == false)
        {
            DrawText();
            WaitForReset = true;
        }

    }

    private void OnMouseOver()
    {
        // Restarts only once the timed pass has reached the end, so hovering mid-draw does
        // nothing.
        if (mouseReplay && ind >= Text.Length)
        {
            Reset();
        }
    }
    public void Reset()
    {
        foreach (Transform child in this.gameObject.transform)
        {
            // Destruction is deferred, so the loop over this transform's children is not disturbed
            // while it runs.
            Destroy(child.gameObject, 0.01f);
        }
        ind = 0;
        x = 0;
        y = 0;
        // Text and scName are kept, so the next Update redraws the same text from the start.
        WaitForReset = false;
    }
    /// <summary>
    /// Same as Reset(), and also sends optionTwoButton and TextDisplay to z 4.1; both must exist in
    /// the scene, since the result of GameObject.Find is used directly.
    /// </summary>
    public void Reset(bool r)
    {
        foreach (Transform child in this.gameObject.transform)
        {
            Destroy(child.gameObject, 0.01f);
        }
        ind = 0;
        x = 0;
        y = 0;
        WaitForReset = false;

        GameObject opt2 = GameObject.Find("optionTwoButton");
        opt2.transform.position = new Vector3(opt2.transform.position.x, opt2.transform.position.y, 4.1f);

        GameObject t = GameObject.Find("TextDisplay");
        t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, 4.1f);


    }

    /// <summary>
    /// Replaces Text and scName, then for each non-empty option name moves that object to z 4.1 and
    /// gives the CustomText on it or its children the new text and its own Reset. An empty name
    /// skips that option, so its text argument is ignored.
    /// </summary>
    public void Reset(string opt1, string opt2, string sceneName, string text, string opt1Text, string opt2Text)
    {
        
        foreach (Transform child in this.gameObject.transform)
        {
            Destroy(child.gameObject, 0.01f);
        }
        
        ind = 0;
        x = 0;
        y = 0;
        WaitForReset = false;
        Text = text;
        scName = sceneName;
        if (opt1 != "")
        {
            GameObject o = GameObject.Find(opt1);
            o.transform.position = new Vector3(o.transform.position.x, o.transform.position.y, 4.1f);
            CustomText t = o.GetComponentInChildren<CustomText>();
            t.Text = opt1Text;
            t.Reset();
        }

        if (opt2 != "")
        {
            GameObject o2 = GameObject.Find(opt2);
            o2.transform.position = new Vector3(o2.transform.position.x, o2.transform.position.y, 4.1f);
            CustomText t2 = o2.GetComponentInChildren<CustomText>();
            t2.Text = opt2Text;
            t2.Reset();
        }
    }

    private void OnMouseUp()
    {
    }

    /// <summary>
    /// Only glyphs created after the call pick it up; z stays 1 and distance is not recomputed.
    /// </summary>
    public void SetScale(float value)
    {
        scale = new Vector3(value, value, 1);
    }

    /// <summary>
    /// Instant mode places every glyph in one call. Timed mode handles only Text[ind] and leaves
    /// advancing ind to Update; past the end it either replays or runs the end-of-text actions.
    /// </summary>
    public void DrawText()
    {
        if (DrawSpeed == 0)
        {
            for (int i = 0; i < Text.Length; i++)
            {
                
                if (Text[i] == ' ')
                {
                    // A space moves the pen 0.85 * distance without creating a glyph.
                    x += distance * .85f;
                }
                else if (Text[i] == '|')
                {
                    // A '|' sends the pen back to the left edge and one line down.
                    x = 0;
                    y -= distance * 1.1f * yScale;
                }
                else
                {
                    // Each glyph sits at the pen offset from this object and takes this object's
                    // rotation.
                    GameObject d = Instantiate(spritePrefab,
                    gameObject.transform.position + new Vector3(x, y, 0),
                    gameObject.transform.rotation);
                    d.GetComponent<SpriteRenderer>().sprite = library.Alphabet[library.findSprite(Text[i].ToString())];
                    d.GetComponent<SpriteRenderer>().sortingOrder = vl;
                    d.GetComponent<SpriteRenderer>().sortingLayerName = layer;
                    d.GetComponent<SpriteRenderer>().color = textc;
                    if(SpriteMask)
                    {
                        d.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                    }
                    // Parenting is what lets every Reset find and destroy the glyphs of the
                    // previous pass.
                    d.transform.parent = gameObject.transform;
                    if(Text[i]=='$')
                    {
                        // '$' is drawn at 12% of the normal scale.
                        d.transform.localScale = scale*.12f;
                    }
                    else 
                    {
                        d.transform.localScale = scale;
                    }
                    if (Text[i] == '.')
                    {
                        // A '.' advances only 0.6 * distance, so it sits close to the next letter.
                        x += distance * .6f;
                    }
                    else
                    {
                        x += distance; 
                    }
                }
            }
            return;
        }
        else
        {
            // Timed step: draws or spaces only the character at ind; Update increments ind
            // afterwards.
            if (ind < Text.Length)
            {
                drawnSinceReset = true;
                if (Text[ind] == ' ')
                {
                    x += distance * .85f;
                }
                else if (Text[ind] == '|')
                {
                    x = 0;
                    y -= distance * 1.1f * yScale;
                }
                else
                {
                    GameObject d = Instantiate(spritePrefab,
                    gameObject.transform.position + new Vector3(x, y, 0),
                    gameObject.transform.rotation);
                    d.GetComponent<SpriteRenderer>().sprite = library.Alphabet[library.findSprite(Text[ind].ToString())];
                    d.GetComponent<SpriteRenderer>().color = textc;
                    d.GetComponent<SpriteRenderer>().sortingOrder = vl;
                    d.GetComponent<SpriteRenderer>().sortingLayerName = layer;
                    if(SpriteMask)
                    {
                        d.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                    }
                    d.transform.parent = gameObject.transform;
                    d.transform.localScale = Text[ind] == '$' ? scale*.12f : scale;
                    // Only even indices sound, so "HELLO" plays clips for H, L and O.
                    if (Sound && Text[ind] != ' '  &&ind%2 ==0)
                    {
                        
                        // The glyph index is folded onto seven clips; an index of 9 gives 9 % 7 =
                        // 2, which selects C.
                        int sel = library.findSprite(Text[ind].ToString())%7;
                        AudioClip c = A;
                        if (sel == 0) {
                            c = A;
                        }
                        if (sel == 1) {
                            c = B;
                        }
                        if (sel == 2) {
                            c = C;
                        }
                        if (sel == 3) {
                            c = D;
                        }
                        if (sel == 4) {
                            c = E;
                        }
                        if (sel == 5) {
                            c = F;
                        }
                        if (sel == 6) {
                            c = G;
                        }
                        this.gameObject.GetComponent<AudioSource>().clip = c;
                        this.gameObject.GetComponent<AudioSource>().Play();
                    }
                    

                    if (Text[ind] == '.')
                    {
                        x += distance * .6f;
                    }
                    else
                    {
                        x += distance;
                    }
                }
            }
            else
            {
                // The length check stops an empty text from calling itself here without end, since
                // ind 0 would again be past the end.
                if (replay && Text.Length > 0)
                {

                    foreach (Transform child in this.gameObject.transform)
                    {
                        Destroy(child.gameObject, 0.01f);
                    }
                    ind = 0;
                    x = 0;
                    y = 0;
                    // Draws character 0 at once; Update then increments ind to 1, so the new pass
                    // goes on normally.
                    DrawText();
                    return;
                }

                if(primary)
                {
                    // drawnSinceReset keeps this block to one run per pass; Reset does not clear
                    // it, but the next drawn character sets it again.
                    if(drawnSinceReset)
                    {
                        // Brings TextDisplay to z -4.1, the opposite of the 4.1 that Reset(bool)
                        // and the option handling in Reset(...) use.
                        if (scName == "f1")
                        {
                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);

                        }
                        if (scName == "f2")
                        {


                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);

                        }
                        if (scName == "f3")
                        {

                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);

                        }
                        // f4 and f5 also bring optionTwoButton forward.
                        if (scName == "f4")
                        {
                            GameObject opt2 = GameObject.Find("optionTwoButton");
                            opt2.transform.position = new Vector3(opt2.transform.position.x, opt2.transform.position.y, -4.1f);

                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);
                        }
                        if (scName == "f5")
                        {
                            
                            GameObject opt2 = GameObject.Find("optionTwoButton");
                            opt2.transform.position = new Vector3(opt2.transform.position.x, opt2.transform.position.y, -4.1f);

                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);
                        }
                        if (scName == "f6")
                        {

                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, -4.1f);

                        }
                        // These cases move a named object in y instead of z, leaving its z as it
                        // is.
                        if (scName == "space1")
                        {
                            GameObject reset = GameObject.Find("button");
                            reset.transform.position = new Vector3(reset.transform.position.x, -4.4f, reset.transform.position.z);

                        }
                        if (scName == "space2")
                        {
                            GameObject reset = GameObject.Find("button");
                            reset.transform.position = new Vector3(reset.transform.position.x, -4.4f, reset.transform.position.z);

                        }
                        if (scName == "space3")
                        {
                            GameObject reset = GameObject.Find("button");
                            reset.transform.position = new Vector3(reset.transform.position.x, -4.4f, reset.transform.position.z);

                        }
                        if (scName == "jupiter")
                        {
                            GameObject reset = GameObject.Find("buttonJ");
                            reset.transform.position = new Vector3(reset.transform.position.x, -4.4f, reset.transform.position.z);

                        }
                        if (scName == "starsTravel")
                        {
                            GameObject reset = GameObject.Find("buttonS");
                            reset.transform.position = new Vector3(reset.transform.position.x, -0.25f, reset.transform.position.z);

                        }
                        // The pirate1 and island2 cases both bring ButtonDisplay to z -4.4.
                        if (scName == "pirate1")
                        {
                            GameObject reset = GameObject.Find("ButtonDisplay");
                            reset.transform.position = new Vector3(reset.transform.position.x, reset.transform.position.y, -4.4f);

                        }
                        if (scName == "waterDrown")
                        {
                            GameObject reset = GameObject.Find("ButtonDisplayW");
                            reset.transform.position = new Vector3(reset.transform.position.x, reset.transform.position.y, -4.4f);

                        }
                        if (scName == "island2")
                        {
                            GameObject reset = GameObject.Find("ButtonDisplay");
                            reset.transform.position = new Vector3(reset.transform.position.x, reset.transform.position.y, -4.4f);

                        }
                        // Besides bringing TextDisplay forward, this gives its CustomText
                        // "Continue..." and resets it, so that instance starts its own pass.
                        if (scName == "ship9")
                        {
                            GameObject t = GameObject.Find("TextDisplay");
                            t.transform.position = new Vector3(t.transform.position.x , t.transform.position.y, -4.1f);
                            CustomText ct = t.GetComponentInChildren<CustomText>();
                            ct.Text = "Continue...";
                            ct.Reset();
                        }
                        drawnSinceReset = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Timer on Time.fixedTime, which moves in physics-step increments, so checks are only as fine
    /// as that step.
    /// </summary>
    public class TimeKeeper
    {
        public float duration = 0.0f;
        public float start = 0.0f;
        /// <summary>
        /// started gates every check: an unstarted or stopped keeper reports false, and TimePassed
        /// reports -1.
        /// </summary>
        private bool started = false;
        /// <summary>
        /// Set only by Stop(true); while set, Start is ignored, and only ForceStart clears it.
        /// </summary>
        private bool forceStoped = false;
        /// <summary>
        /// Nothing in the class clears hit, so a hit-once keeper fires a single time in its whole
        /// life, even across later Start calls.
        /// </summary>
        private bool hit = false;
        private bool hitOne = false;

        public TimeKeeper(bool hitOnce)
        {
            hitOne = hitOnce;
        }

        public TimeKeeper()
        {
            hitOne = false;
        }

        public void Start(float Seconds)
        {
            if (forceStoped == false)
            {
                // Calling Start again restarts the countdown from now.
                start = Time.fixedTime;
                duration = Seconds;
                started = true;
            }
        }

        public void ForceStart(float Seconds)
        {
            start = Time.fixedTime;
            duration = Seconds;
            started = true;
            forceStoped = false;
        }

        public void Stop()
        {
            started = false;
        }

        public void Stop(bool force)
        {
            started = false;
            forceStoped = force;
        }

        /// <summary>
        /// Seconds since the last Start, or -1 when not running.
        /// </summary>
        public float TimePassed()
        {
            if (started == true)
            {
                return Time.fixedTime - start;
            }
            return -1;
        }

        /// <summary>
        /// Returns true on every call once duration has passed, until restarted or stopped, unless
        /// hitOnce was set; for example, Start(0.5) at fixedTime 2.0 first reports true at 2.5.
        /// </summary>
        public bool CheckStatus()
        {
            if (started == true)
            {
                if (hit == true)
                {
                    return false;
                }
                if (Time.fixedTime - start >= duration)
                {
                    if (hitOne == true)
                    {
                        hit = true;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else { return false; }
        }
    }

    /// <summary>
    /// Case-insensitive index: a to z give 0 to 25, '.' gives 26, digits 0 to 9 give 27 to 36, then
    /// '!' 37, '?' 38, ':' 39 and '$' 40; "Q" gives 16.
    /// </summary>
    public int findSprite(string letter)
    {
        int ret = 0;
        if (letter.ToLower() == "a")
        {
            ret = 0;
        }
        else if (letter.ToLower() == "b")
        {
            ret = 1;
        }
        else if (letter.ToLower() == "c")
        {
            ret = 2;
        }
        else if (letter.ToLower() == "d")
        {
            ret = 3;
        }
        else if (letter.ToLower() == "e")
        {
            ret = 4;
        }
        else if (letter.ToLower() == "f")
        {
            ret = 5;
        }
        else if (letter.ToLower() == "g")
        {
            ret = 6;
        }
        else if (letter.ToLower() == "h")
        {
            ret = 7;
        }
        else if (letter.ToLower() == "i")
        {
            ret = 8;
        }
        else if (letter.ToLower() == "j")
        {
            ret = 9;
        }
        else if (letter.ToLower() == "k")
        {
            ret = 10;
        }
        else if (letter.ToLower() == "l")
        {
            ret = 11;
        }
        else if (letter.ToLower() == "m")
        {
            ret = 12;
        }
        else if (letter.ToLower() == "n")
        {
            ret = 13;
        }
        else if (letter.ToLower() == "o")
        {
            ret = 14;
        }
        else if (letter.ToLower() == "p")
        {
            ret = 15;
        }
        else if (letter.ToLower() == "q")
        {
            ret = 16;
        }
        else if (letter.ToLower() == "r")
        {
            ret = 17;
        }
        else if (letter.ToLower() == "s")
        {
            ret = 18;
        }
        else if (letter.ToLower() == "t")
        {
            ret = 19;
        }
        else if (letter.ToLower() == "u")
        {
            ret = 20;
        }
        else if (letter.ToLower() == "v")
        {
            ret = 21;
        }
        else if (letter.ToLower() == "w")
        {
            ret = 22;
        }
        else if (letter.ToLower() == "x")
        {
            ret = 23;
        }
        else if (letter.ToLower() == "y")
        {
            ret = 24;
        }
        else if (letter.ToLower() == "z")
        {
            ret = 25;
        }
        else if (letter.ToLower() == ".")
        {
            ret = 26;
        }
        else if (letter.ToLower() == "0")
        {
            ret = 27;
        }
        else if (letter.ToLower() == "1")
        {
            ret = 28;
        }
        else if (letter.ToLower() == "2")
        {
            ret = 29;
        }
        else if (letter.ToLower() == "3")
        {
            ret = 30;
        }
        else if (letter.ToLower() == "4")
        {
            ret = 31;
        }
        else if (letter.ToLower() == "5")
        {
            ret = 32;
        }
        else if (letter.ToLower() == "6")
        {
            ret = 33;
        }
        else if (letter.ToLower() == "7")
        {
            ret = 34;
        }
        else if (letter.ToLower() == "8")
        {
            ret = 35;
        }
        else if (letter.ToLower() == "9")
        {
            ret = 36;
        }
        else if (letter.ToLower() == "!")
        {
            ret = 37;
        }
        else if (letter.ToLower() == "?")
        {
            ret = 38;
        }
        else if (letter.ToLower() == ":")
        {
            ret = 39;
        }
        else if (letter.ToLower() == "$")
        {
            ret = 40;
        }
        // Any character not listed falls through to 0, the same index as "a".
        return ret;

    }
}
