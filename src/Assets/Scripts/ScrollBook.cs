/*
 * Pages through the Text array on the child OnlyText CustomText, with Next and Back as the entry
 * points. Next stops at the last entry. A "{end}" entry calls Begin on the scene's AbyssScene, and
 * a "{finish}" entry spawns NextScroll in place; either one destroys this book.
 */
using UnityEngine;

public class ScrollBook : MonoBehaviour {
    CustomText ct;
    int current = 0;
    public string[] Text;
    public GameObject NextScroll;
    void Start() {
        ct = transform.Find("OnlyText").GetComponent<CustomText>();
        // When Text is non-null, it needs at least one entry for Text[0].
        if (Text != null) {
            ct.Text = Text[current];
            ct.Reset();
        }
    }

    /// <summary>
    /// Only logs each page, word-wrapped with '|' wherever the running letter count would reach 33;
    /// spaces are not counted, and Text itself is left unchanged.
    /// </summary>
    public void Setup() {
        for (int i = 0; i < Text.Length; i++) {
            string[] words = Text[i].Split(new char[] { ' ' });

            string final = "";
            const int maxLength = 33;
            int length = 0;
            for (int e = 0; e < words.Length; e++) {
                if (length + words[e].Length < maxLength) {
                    length += words[e].Length;
                    final = final + words[e] + " ";
                }
                else {
                    length = 0;
                    final = final + "|" + words[e] + " ";
                    length = words[e].Length;
                }
            }
            Debug.Log(final);
        }
    }

    public void Next() {
        if (current < Text.Length - 1) {
            current++;
            if (Text[current] == "{end}") {
                FindObjectOfType<AbyssScene>().Begin();

                Destroy(gameObject);
            }
            else if (Text[current] == "{finish}") { 
                Instantiate(NextScroll,
                        transform.position,
                        transform.rotation);

                Destroy(gameObject);
            }
            else { 
                ct.Text = Text[current];
                ct.Reset();
            }
        }
    }
    /// <summary>
    /// The pre-decrement moves current back before indexing, and page 0 ignores Back.
    /// </summary>
    public void Back() {
        if (current > 0) {
            ct.Text = Text[--current];
            ct.Reset();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
