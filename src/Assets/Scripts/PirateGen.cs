/*
 * Spawns a wave of pirate ships at scene start and points each ship's ShotInterval at the player.
 * The wave size comes from a LoadSpecific object's difficulty if one exists.
 */
using UnityEngine;

public class PirateGen : MonoBehaviour
{
    public GameObject PiratePrefab;
    public GameObject[] PirateShips;

    public  GameObject asteroidPre;
    public GameObject player;
    public GameObject[] spawn;

    // Start is called before the first frame update
    void Start()
    {
        float numPirates = 4;
        LoadSpecific load = FindObjectOfType<LoadSpecific>();
        if (load != null)
        {
            // Difficulty 60 gives 5 ships. A fractional count such as 4.5 also spawns 5, because
            // the int loop index is compared against the float.
            numPirates = (load.difficulty / 12f);
        }
        if (numPirates < 2)
        {
            numPirates = 2;
        }
        if(numPirates > 9)
        {
            numPirates = 12;
        }
        for(int i = 0; i < numPirates; i++)
        {
            int spawnIndex = i / 4;
            int type = Random.Range(0, PirateShips.Length);

            GameObject shipGenerated = Instantiate(PirateShips[type], spawn[i % spawn.Length].transform.position + new Vector3(spawnIndex*1.2f,0,0), spawn[0].transform.rotation);
            shipGenerated.GetComponent<ShotInterval>().Target = player;
           
        }
        Random.Range(3,6);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
