/*
 * Grows a plant through its sprites on a slow timer. Once grown, it seeds one copy of itself at a
 * random nearby floor point. Hit drops items if the plant is grown, then spawns the prefab and
 * removes the plant.
 */
using UnityEngine;
using static CustomText;

public class GroundPlant : MonoBehaviour {
	
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	public Sprite[] sprites;
	public GameObject prefab;
	public Vector3 add;
	public Vector3 addPart;
	public Vector3 preAdd;
	public float max = 10f;
	public float current;
	public float increment = 0.1f;
	public bool finished;
	public string Drop = "";
	public int quantity = 1;
	
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		tmk.Start(Random.Range(0.1f, 0.5f));
	}
	
	void Update () {
		if(tmk.CheckStatus()) {
			if(!finished) {
				current += increment;
				// Stage is the growth fraction scaled to the sprite count and clamped; with 4
				// sprites and current 6 of 10, stage is 2.
				int stage = (int)((current/max) * sprites.Length);
				if(stage > sprites.Length-1) {
					stage = sprites.Length - 1;
				}
				if(stage < 0) {
					stage = 0;
				}
				if(current >= max) {
					this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[sprites.Length-1];
					Spread ();					
				} else {
					this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[stage];		
				}
				// Growth steps come about every 20 seconds, so the defaults (max 10, increment
				// 0.1) take 100 steps.
				tmk.Start(20f + Random.Range(0.1f, 0.5f));
			} else {
				this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[sprites.Length-1];	
				tmk.Stop();
			}
			}
	}
	/// <summary>
	/// Casts forward from a point up to 5 units away. Only a floor hit spawns a copy at growth zero
	/// under Folliage and finishes this plant; otherwise the next tick tries again.
	/// </summary>
	public void Spread () {
		float x = Random.Range(-5f, 5f);
		float y = Random.Range(-5f, 5f);
		RaycastHit hit;
		if(Physics.Raycast(this.transform.position + new Vector3(x,y,-4f),Vector3.forward, 
								out hit, 10f)) {
			if(hit.transform.tag == "floor") {
					GameObject cloneMe = GameObject.Instantiate(this.gameObject,
					hit.point + add, this.transform.rotation);
					cloneMe.transform.parent = GameObject.Find("Folliage").transform;
					cloneMe.GetComponent<GroundPlant>().current = 0f;
					finished = true;
					tmk.Stop();
			}
		} 
	
	}

	/// <summary>
	/// Items drop only when Drop is set and the plant has finished.
	/// </summary>
	public void Hit() {
		if(Drop != "") {
			if(finished) {
				for(int i = 0; i < quantity; i++) {
					GameObject drop = FindObjectOfType<InventorySquares>().GetMagneticItem(Drop,1);
					if(drop != null) {
						Instantiate(drop, this.transform.position + preAdd + new Vector3(Random.Range(0.1f,0.2f), Random.Range(0.1f,0.2f),0f),
							drop.transform.rotation);
					}
				}
			}
		}
		Instantiate(prefab, this.transform.position + addPart, this.transform.rotation);
		Destroy(this.gameObject);
	}

}
