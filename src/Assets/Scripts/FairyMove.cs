/*
 * Drives one fairy. Start finds its hut by hutId and registers the fairy in that hut. It then
 * picks a random wander target and asks FairyControl for a first task. Update moves the fairy each
 * frame along the heading from CpuMovement. On each TimeKeeper tick (4 seconds, or 0.4 while
 * planting), Update re-evaluates the string status: wander, take a task whose name matches the
 * hut's assignment, harvest a crop into the fairy's items, plant a 64-cell grid, or fly home at
 * night to drop its items as packages and be destroyed. LoadIdentity and CreateSave read and write
 * the same four-line text record.
 */
using System.Collections.Generic;
using UnityEngine;
using static CustomText;

public class FairyMove : MonoBehaviour {

	/// <summary>
	/// Timer for the decision step in Update; each tick restarts it with a new interval.
	/// </summary>
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	CpuMovement cmove = new CpuMovement();
	/// <summary>
	/// Current heading from CpuMovement.MouseAngle. Update moves by moveVector times Speed and
	/// moveFactor, so the heading is recomputed whenever target changes.
	/// </summary>
	CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();

	public FairyUnit FairyIdentity;

	public float Speed = 0.2f;
	public FairyHut home;
	public GameObject[] Plants;
	/// <summary>
	/// Depth offsets per plant type, indexed like Plants by the plantType that PlantCrop chooses (0
	/// wheat to 4 tobacco).
	/// </summary>
	public float[] zMove;

	public GameObject packagePrefab;

	public GameObject MagnetItem;

	/// <summary>
	/// State string read by Update: Move, Harvest, Plant, Planting, Die or Stop. Planting and Stop
	/// freeze movement, and task types from FairyControl are copied in as they are.
	/// </summary>
	public string status = "Move";

	public GameObject Body;
	public GameObject Arm;
	public GameObject ArmFar;
	public GameObject Wings;
	public GameObject Hair;
	public GameObject HairFar;

	public List<string> Dye;
	public List<Color> dyeColor;

	ItemLibrary library;

	public FairyTask task;
	Vector3 target;

	private timeOfDay tmd;

	FairyControl control;

	CropGrow cgTarget;
	MouseItem mi;

	/// <summary>
	/// Which part ColorIt tints next: 0 is both hair sprites, 1 the wings, 2 the body, then back to
	/// 0.
	/// </summary>
	private int selection;

	private void Start() {
		control = FindObjectOfType<FairyControl>();
		library = FindObjectOfType<ItemLibrary>();
		mi = FindObjectOfType<MouseItem>();

		// SetHut sets home before GetTask below uses it; if no hut matches, home keeps its
		// inspector value.
		FairyHut fhome = SetHut();
		if(fhome != null) {
			CheckHut(fhome);
		}
		tmd = FindObjectOfType<timeOfDay>();
		target = transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-5f, 5f), 0f);
		Flip(target);
		md = cmove.MouseAngle(target, this.transform.position);
		FairyTask nTask = control.GetTask(transform.position, FairyIdentity, home);
		// Both names are compared with "package" removed, so a hut assigned wheat accepts a
		// wheatpackage task.
		if ((nTask != null) && (home.TaskAssignment.Replace("package", "") == nTask.TaskName.Replace("package", ""))) {
			status = nTask.TaskType;
			if (nTask.TaskType == "Harvest") {
				cgTarget = control.Crops[nTask.TaskReference];
			}
			target = nTask.TaskLocation;
			task = nTask;
			task.Complete = false;
		}
		// The first decision tick comes after 0.1 seconds.
		tmk.Start(0.1f);
	}

	private void OnMouseUp() {
	}

	public void ColorIt(Color c) {
		if(selection == 0) {
			Hair.GetComponent<SpriteRenderer>().color = c;
			HairFar.GetComponent<SpriteRenderer>().color = c;
		} else if(selection == 1) {
			Wings.GetComponent<SpriteRenderer>().color = c;
		} else if(selection == 2) {
			Body.GetComponent<SpriteRenderer>().color = c;
		}
		selection++	;
		if(selection > 2) {
			selection = 0;
		}
	}

	/// <summary>
	/// Adds the identity only while the hut holds fewer than three units and none has the same id;
	/// a full hut leaves this fairy unregistered.
	/// </summary>
	public void CheckHut(FairyHut ht) {
		if(ht.Fairies == null) {
			ht.Fairies = new List<FairyUnit>();
		}
		bool foundIt = false;
		if(ht.Fairies.Count < 3) {
			foreach(FairyUnit fu in ht.Fairies) {
				if(fu.id == FairyIdentity.id) {
					foundIt = true;
					break;
				}
			}
			if(!foundIt) {
				ht.Fairies.Add(FairyIdentity);
			}
		}
	}

	/// <summary>
	/// Returns the first hut whose HutID equals the identity's hutId and stores it in home; returns
	/// null if none matches.
	/// </summary>
	public FairyHut SetHut() {
		FairyHut[] huts = FindObjectsOfType<FairyHut>();
		foreach(FairyHut fh in huts) {
			if(fh.HutID == FairyIdentity.hutId) {
				home = fh;
				return fh;
			} else {
				Debug.Log("fdsdfds "+fh.HutID+" "+FairyIdentity.hutId);
			}
		}
		return null;
	}

	/// <summary>
	/// Rebuilds FairyIdentity from four lines starting at data[pos]. The first is seven comma
	/// fields: id, hutId, name, status, experience, inHut, friend. Then come skills, statuses and
	/// items as comma lists of name:number pairs. Entries without a colon, such as the empty one
	/// after a trailing comma, are skipped, and a non-numeric number makes Convert throw.
	/// </summary>
	public void LoadIdentity(string[] data, int pos) {
		FairyIdentity = new FairyUnit();
		string[] fields = data[pos].Split(',');
		FairyIdentity.id = fields[0];
		FairyIdentity.hutId = fields[1];
		FairyIdentity.ShowName = fields[2];
		FairyIdentity.Status = fields[3];
		FairyIdentity.Experience = System.Convert.ToInt32(fields[4]);
		FairyIdentity.InHut = System.Convert.ToBoolean(fields[5]);
		FairyIdentity.Friend = System.Convert.ToBoolean(fields[6]);

		string skills = data[pos + 1];
		string statuses = data[pos + 2];
		string items = data[pos + 3];

		FairyIdentity.Skills = new List<FairySkill>();
		FairyIdentity.Statuses = new List<FairyStatus>();
		FairyIdentity.Items = new List<FairyItem>();

		string[] skillList = skills.Split(',');
		string[] statusList = statuses.Split(',');
		string[] itemList = items.Split(',');
		if((skillList != null) && (skillList.Length > 0)){
			foreach(string skill in skillList) {
				if(skill.Contains(":")) {
					string[] myskill = skill.Split(':');
					FairyIdentity.Skills.Add(
						new FairySkill() {
							SkillName = myskill[0], SkillLevel = System.Convert.ToInt32(myskill[1])
						});
				}
			}
		}
		if((statusList != null) && (statusList.Length > 0)) {
			foreach(string stat in statusList) {
				if(stat.Contains(":")) {
					string[] mystat = stat.Split(':');
					FairyIdentity.Statuses.Add(
						new FairyStatus() {
							StatusName = mystat[0], StatusLevel = System.Convert.ToInt32(mystat[1])
						});
				}
			}
		}
		if((itemList != null) && (itemList.Length > 0)){
			foreach(string item in itemList) {
				if(item.Contains(":")) {
					string[] myitem = item.Split(':');
					FairyIdentity.Items.Add(
						new FairyItem() {
							ItemName = myitem[0], Quantity = System.Convert.ToInt32(myitem[1])
						});
				}
			}
		}
	}

	/// <summary>
	/// Writes the four CRLF-ended lines that LoadIdentity reads. Each pair list ends in a comma, as
	/// in wheat:3,beet:1, and the loader ignores the empty last entry.
	/// </summary>
	public string CreateSave() {
		string rs = "";
		rs =
				FairyIdentity.id +
				"," + FairyIdentity.hutId +
				"," + FairyIdentity.ShowName +
				"," + FairyIdentity.Status +
				"," + FairyIdentity.Experience.ToString() +
				"," + FairyIdentity.InHut.ToString() +
				"," + FairyIdentity.Friend.ToString() + "\r\n";

		if(FairyIdentity.Skills != null) {
			foreach(FairySkill skill in FairyIdentity.Skills) {
				rs += skill.SkillName + ":" + skill.SkillLevel.ToString() + ",";
			}
		}
		rs += "\r\n";

		if(FairyIdentity.Statuses != null) {
			foreach(FairyStatus stat in FairyIdentity.Statuses) {
				rs += stat.StatusName + ":" + stat.StatusLevel.ToString() + ",";
			}
		}
		rs += "\r\n";

		if(FairyIdentity.Items != null) {
			foreach(FairyItem item in FairyIdentity.Items) {
				rs += item.ItemName + ":" + item.Quantity.ToString() + ",";
			}
		}
		rs += "\r\n";
		return rs;
	}

	private void Update() {
		if((status != "Planting") && (status != "Stop")) {
			this.transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
		}

		// Within 1.2 units of the hut, a Die fairy drops every held item as a package, empties its
		// items, marks itself InHut and removes its object.
		if(status == "Die") {
			if(Vector3.Distance(home.gameObject.transform.position,transform.position) < 1.2f) {
				if((FairyIdentity.Items != null) && (FairyIdentity.Items.Count > 0)) {
					foreach(FairyItem item in FairyIdentity.Items) {
						DropItem(item);
					}
					ClearInventory();
				}
				FairyIdentity.InHut = true;
				Destroy(this.gameObject);
			}
		}

		if(status == "Harvest") {
			// Harvest completes once the fairy is within 1.8 units of the crop, and then it goes
			// back to wandering.
			if((cgTarget != null) && (Vector3.Distance(transform.position,cgTarget.gameObject.transform.position) < 1.8f)) {
				HarvestCrop();
				status = "Move";
				task = null;
			}
		}
		if(status == "Plant") {
			// Reaching the plot switches to Planting and restarts the timer at 0.1 seconds, so the
			// first cell is planted soon after arrival.
			if(Vector3.Distance(transform.position,this.target) < 1.8f) {
				status = "Planting";
				tmk.Stop();
				tmk.Start(0.1f);
			}
		}

		if(tmk.CheckStatus()) {
			// Time below 4 counts as night. Once status is Die, the later checks in this tick are
			// all skipped, so no task is picked up.
			if((tmd.Time < 4f) && (home != null)) {
				status = "Die";
				target = home.gameObject.transform.position;
			}
			if(status == "Move") {
				// Wandering is leashed: beyond 30 units from the hut the target is the hut itself,
				// otherwise a random point up to 10 units across and 5 up or down.
				if((home != null) && (Vector3.Distance(home.transform.position,transform.position) > 30f)) {
					target = home.transform.position;
				} else {
					target = transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-5f, 5f), 0f);
				}
			}
			// Random.Range(0,100) yields 0 to 99, so values above 10 give an 89% chance per tick
			// to ask for a task.
			if((status == "Move") && (UnityEngine.Random.Range(0,100) > 10) && (home != null)) {
				FairyTask nTask = control.GetTask(transform.position,FairyIdentity,home);
				if((nTask != null) && (home.TaskAssignment.Replace("package", "") == nTask.TaskName.Replace("package", ""))) {
					status = nTask.TaskType;
					if(nTask.TaskType == "Harvest") {
						cgTarget = control.Crops[nTask.TaskReference];
					}
					target = nTask.TaskLocation;
					task = nTask;
				} 
			} 
			if(status == "Planting") {
				if(task == null) {
					status = "Move";
				} else if(home.TaskAssignment == task.TaskName.Replace("package", ""))  {
					PlantCrop(task);
				} else {
					status = "Move";
				}
			}
			md = cmove.MouseAngle(target, this.transform.position);
			Flip(target);

			// At one cell per 0.4 seconds, a full 64-cell plot takes about 26 seconds.
			if((status == "Planting")) {
				tmk.Start(0.4f);
			} else {
				tmk.Start(4f);
			}
		}
	}

	/// <summary>
	/// Spawns a package beside the hut under Buildings, showing the item's magnetic image or else
	/// its inventory image. The image is tinted only when ColorOver is set, and clickHarvest
	/// receives the name and quantity. Names the library does not know spawn nothing.
	/// </summary>
	public void DropItem(FairyItem Item) {
		GameItem gitem = library.GetItemByName(Item.ItemName);
		if(gitem != null) {
			GameObject cloneMe = GameObject.Instantiate(packagePrefab,home.transform.position + new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f),0f,-0.4f),packagePrefab.transform.rotation);
			cloneMe.transform.parent = GameObject.Find("Buildings").transform;
			Sprite s = gitem.MagneticImage;
			if(s == null) {
				s = gitem.InventoryImage;
			}
			Color clr = new Color(1f, 1f, 1f);
			if(gitem.ColorOver) {
				clr = gitem.Color;
			}
			SpriteRenderer sr = cloneMe.transform.Find("image").GetComponent<SpriteRenderer>();
			if(sr != null) {
				sr.color = clr;
				sr.sprite = s;
			}
			clickHarvest ch = cloneMe.GetComponent<clickHarvest>();
			if(ch != null) {
				ch.ItemName = new string[]{Item.ItemName};
				ch.quantity = new int[]{Item.Quantity};
			}
		}
	}

	/// <summary>
	/// Spawns two magnetic pickups at the crop, both aimed at this fairy. The fairy then stores one
	/// unit of the crop's lower-cased name, and a second unit when the roll is 41 to 99 (a 59%
	/// chance). Finally harvestPlant is called.
	/// </summary>
	public void HarvestCrop() {
		harvestOnClick harvest = cgTarget.gameObject.GetComponent<harvestOnClick>();
		if(harvest != null) {
			if(MagnetItem != null) {
				GameObject Magic = MagnetItem;
				Magic.GetComponent<MagneticItemNature>().Target = this.gameObject;
				Magic.GetComponent<MagneticItemNature>().ItemName = harvest.objName.ToLower();
				GameObject.Instantiate(Magic,
							 cgTarget.transform.position + new Vector3(0f, 0f, -0.001f), Magic.transform.rotation);
				GameObject.Instantiate(Magic,
							 cgTarget.transform.position + new Vector3(0f, 0.2f, -0.001f), Magic.transform.rotation);
			}

			FairyItem fi = new FairyItem();
			fi.ItemName = harvest.objName.ToLower();
			fi.Quantity = 1;
			AddItem(fi);
			if(UnityEngine.Random.Range(0,100) > 40) {
				fi = new FairyItem();
				fi.ItemName = harvest.objName.ToLower();
				fi.Quantity = 1;
				AddItem(fi);
			}
			harvest.harvestPlant();
		}
	}

	/// <summary>
	/// TaskPosition walks an 8 by 8 grid: cell n uses x = n % 8 and y = n / 8, spaced 0.5 apart
	/// from a corner 1.5 units down-left of TaskLocation. For example, cell 10 gives y 1 and x 2,
	/// an offset of (-1.0, -0.5). The ray starts 10 units back in z, and each floor hit gets a
	/// plant sunk by zMove.
	/// </summary>
	public void PlantCrop(FairyTask Task) {
		if(Task.TaskPosition < 64) {
			Vector3 gridOffset = new Vector3(-1.5f, -1.5f,0f);
			int x = Task.TaskPosition % 8;
			int y = Task.TaskPosition / 8;

			Vector3 loc = Task.TaskLocation + new Vector3(gridOffset.x + (y * 0.5f), gridOffset.y + (x * 0.5f), gridOffset.z - 10f);
			int plantType = 0;

			// A name matching none of these falls back to plant type 0.
			if(Task.TaskName.Replace("package", "") == "wheat") {
				plantType = 0;
			}
			if(Task.TaskName.Replace("package", "") == "beet") {
				plantType = 1;
			}
			if(Task.TaskName.Replace("package", "") == "corn") {
				plantType = 2;
			}
			if(Task.TaskName.Replace("package", "") == "agave") {
				plantType = 3;
			}
			if(Task.TaskName.Replace("package", "") == "tobacco") {
				plantType = 4;
			}
			RaycastHit[] hits = Physics.RaycastAll(loc, Vector3.forward,100f);
			foreach (RaycastHit hit in hits) {
				if(hit.transform.tag == "floor") {
					GameObject ground = Plants[plantType];
					GameObject cloneMe = GameObject.Instantiate(ground,
							hit.point - new Vector3(0f, 0f, zMove[plantType]), ground.transform.rotation);
					cloneMe.transform.parent = GameObject.Find("Buildings").transform;
				}
			}
			// The cell advances even when no floor was hit, so cells over open ground stay empty.
			Task.TaskPosition++;
			}
		// After cell 63 the task is marked complete and released, and UpdateCrops(false) is called
		// on FairyControl.
		if(Task.TaskPosition >= 64) {
			Task.Complete = true;
			task = null;
			control.UpdateCrops(false);
		}
	}

	/// <summary>
	/// Merges by name: an existing entry gains fi's quantity, otherwise fi itself is stored, so
	/// callers pass a fresh FairyItem each time.
	/// </summary>
	public void AddItem(FairyItem fi) {
		bool found = false;
		if(FairyIdentity.Items == null) {
			FairyIdentity.Items = new List<FairyItem>();
		}
		for(int t = 0; t < FairyIdentity.Items.Count; t++) {
			if(FairyIdentity.Items[t].ItemName == fi.ItemName) {
				FairyIdentity.Items[t].Quantity += fi.Quantity;
				found = true;
				break;
			}
		}
		if(!found) {
			FairyIdentity.Items.Add(fi);
		}
	}

	public void ClearInventory() {
		FairyIdentity.Items = new List<FairyItem>();
	}

	/// <summary>
	/// Redirects the fairy at once instead of waiting for the next tick; status stays as it is.
	/// </summary>
	public void SetTarget(Vector3 newTarget) {
		target = newTarget;
		md = cmove.MouseAngle(newTarget, this.transform.position);
		Flip(newTarget);
	}

	/// <summary>
	/// Faces right by turning 180 degrees about y when the target lies to the right, otherwise
	/// resets the rotation.
	/// </summary>
	private void Flip(Vector3 target) {
		if(target.x > transform.position.x) {
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
		} else {
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
}
