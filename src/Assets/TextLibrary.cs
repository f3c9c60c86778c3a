/*
 * Holds the sprite alphabet used to draw text, and maps a single character to its index in that
 * array. Start keeps the object across scene loads only when it is the only TextLibrary found at
 * that moment.
 */
using UnityEngine;

public class TextLibrary : MonoBehaviour
{
    public Sprite[] Alphabet;


    private void Start() {
        // When another TextLibrary already exists, this one is not marked persistent, so it stays
        // in its own scene.
        if (FindObjectsOfType<TextLibrary>().Length <= 1) {

            DontDestroyOnLoad(gameObject);
        }
    }




    /// <summary>
    /// Letters are compared after ToLower, so "Q" and "q" both give 16. Letters a–z map to 0–25,
    /// "." to 26, digits 0–9 to 27–36, and the punctuation to 37–46. Any other input, including
    /// strings of more than one character or the empty string, returns 42, the same index as "@".
    /// Alphabet must hold at least 47 sprites for every result to be a valid index.
    /// </summary>
    public int findSprite(string letter) {
        int l = 42;

        if (letter.ToLower() == "a") { l= 0;  }
        else if ( letter.ToLower() == "b") { l= 1;  }
        else if ( letter.ToLower() == "c") { l= 2;  }
        else if ( letter.ToLower() == "d") { l= 3;  }
        else if ( letter.ToLower() == "e") { l= 4;  }
        else if ( letter.ToLower() == "f") { l= 5;  }
        else if ( letter.ToLower() == "g") { l= 6;  }
        else if ( letter.ToLower() == "h") { l= 7;  }
        else if ( letter.ToLower() == "i") { l= 8;  }
        else if ( letter.ToLower() == "j") { l= 9;  }
        else if ( letter.ToLower() == "k") { l= 10; }
        else if ( letter.ToLower() == "l") { l= 11; }
        else if ( letter.ToLower() == "m") { l= 12; }
        else if ( letter.ToLower() == "n") { l= 13; }
        else if ( letter.ToLower() == "o") { l= 14; }
        else if ( letter.ToLower() == "p") { l= 15; }
        else if ( letter.ToLower() == "q") { l= 16; }
        else if ( letter.ToLower() == "r") { l= 17; }
        else if ( letter.ToLower() == "s") { l= 18; }
        else if ( letter.ToLower() == "t") { l= 19; }
        else if ( letter.ToLower() == "u") { l= 20; }
        else if ( letter.ToLower() == "v") { l= 21; }
        else if ( letter.ToLower() == "w") { l= 22; }
        else if ( letter.ToLower() == "x") { l= 23; }
        else if ( letter.ToLower() == "y") { l= 24; }
        else if ( letter.ToLower() == "z") { l= 25; }
        else if ( letter.ToLower() == ".") { l= 26; }
        else if ( letter.ToLower() == "0") { l= 27; }
        else if ( letter.ToLower() == "1") { l= 28; }
        else if ( letter.ToLower() == "2") { l= 29; }
        else if ( letter.ToLower() == "3") { l= 30; }
        else if ( letter.ToLower() == "4") { l= 31; }
        else if ( letter.ToLower() == "5") { l= 32; }
        else if ( letter.ToLower() == "6") { l= 33; }
        else if ( letter.ToLower() == "7") { l= 34; }
        else if ( letter.ToLower() == "8") { l= 35; }
        else if ( letter.ToLower() == "9") { l= 36; }
        else if ( letter.ToLower() == "!") { l= 37; }
        else if ( letter.ToLower() == "?") { l= 38; }
        else if ( letter.ToLower() == ":") { l= 39; }
        else if ( letter.ToLower() == "$") { l= 40; }
        else if ( letter.ToLower() == "#") { l= 41; }
        else if ( letter.ToLower() == "@") { l= 42; }
        else if ( letter.ToLower() == "/") { l= 43; }
        else if ( letter.ToLower() == ",") { l= 44; }
        else if ( letter == "'" ) { l= 45; }
        else if ( letter == "\"") { l= 46; }

        // The quote marks are compared without ToLower, which gives the same result for them.
        return l;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
