/*
 * Saves and restores a game session as line-based text files under folderName: a per-planet scene
 * file with one block per scene-mode header, player.falData, science.falData and stars.falData.
 * Update waits on a half-second timer and then calls StartLoad once. StartLoad can read the star
 * list and always reaches LoadOrCreate when a LoadSpecific object exists. LoadOrCreate uses
 * GetSceneMode to choose overworld or underworld, then either loads the matching block with
 * LoadFromFile or generates a map and writes it with SaveToFile. FormatObj and LoadObj turn the
 * children of the MTiles, Folliage and Buildings containers into marker-led records and back, so
 * mapTileObjs and mapTileMaterials must be assigned before either runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class SaveLoad : MonoBehaviour
{
	/// <summary>
	/// Prefab table indexed by the saved type number. FormatObj stores the index of the first
	/// prefab whose name the object's name contains, and LoadObj instantiates by that index.
	/// </summary>
	GameObject[] mapTileObjs;
	/// <summary>
	/// Material table for mesh tiles. The saved index is the first material whose name equals the
	/// renderer's material name with " (Instance)" removed.
	/// </summary>
	Material[] mapTileMaterials;
	/// <summary>
	/// GetSceneMode overwrites this with "&lt;star&gt;_&lt;planet&gt;.falData" whenever a
	/// PlanetSelect exists.
	/// </summary>
	public string fileName = "testSave.falData";
	/// <summary>
	/// Used as a raw prefix that file names are appended to, so it must end with a separator.
	/// StartLoad may replace it with the folder held by LoadSpecific.
	/// </summary>
	public string folderName = "SavedGames/tempSave/";
	public GameObject planet;
	public GameObject HelpMenu;

	/// <summary>
	/// Found by name in Start. Their direct children are what SaveToFile writes, and LoadObj
	/// reparents rebuilt objects under them.
	/// </summary>
	GameObject MTiles;
	GameObject Folliage;
	GameObject Buildings;

	int frms;
	/// <summary>
	/// Last star marked '!' that LoadStars read, returned by GetSelectedStar.
	/// </summary>
	TestGen.StarInfo selectedStar;
	/// <summary>
	/// Set once the delayed load has begun, so Update calls StartLoad only one time.
	/// </summary>
	bool loadStarted;
	/// <summary>
	/// When true, this scene's player position is the second entry after '@'. Inventory and
	/// equipment are then restored only if PlanetSelect.overrideUnderworld is set, and LoadOrCreate
	/// loads or generates the underworld in place instead of switching scenes.
	/// </summary>
	public bool underworldSave;

	/// <summary>
	/// Half-second timer that Update polls before triggering StartLoad.
	/// </summary>
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

	// Use this for initialization
	void Start ()
	{
		// These lookups run only here, so the containers must already exist when the scene starts;
		// saving and loading both depend on them.
		MTiles = GameObject.Find ("MTiles");
		Folliage = GameObject.Find ("Folliage");
		Buildings = GameObject.Find ("Buildings");
		tmk.Start (.5f);
	}

	/// <summary>
	/// Plain concatenation: "SavedGames/tempSave/" plus "stars.falData" gives
	/// "SavedGames/tempSave/stars.falData".
	/// </summary>
	public string PathFile(string nameFile)
	{
		return folderName + nameFile;
	}

	/// <summary>
	/// When LoadSpecific asks to load a file, this may switch folders, spawns the planet prefab if
	/// the folder exists and no PlanetSelect is present yet, and fills PlanetSelect.stars from
	/// stars.falData. Every LoadSpecific branch then calls LoadOrCreate. With no LoadSpecific it
	/// only logs. Any exception is logged and caught here, so a failure part-way leaves the scene
	/// partly loaded.
	/// </summary>
	public void StartLoad ()
	{
		try
		{
			LoadSpecific ls = FindObjectOfType(typeof(LoadSpecific)) as LoadSpecific;
			if (ls != null)
			{
				if (ls.loadFile)
				{
					// The string "empty" means keep the current folderName.
					if (ls.FolderName != "empty")
					{
						folderName = ls.folderTemp;
					}
					// The prefab is spawned before the PlanetSelect lookup below, so a
					// PlanetSelect that comes with it can receive the loaded stars.
					if (System.IO.Directory.Exists(folderName) && FindObjectOfType<PlanetSelect>() == null)
					{
						Instantiate (planet, planet.transform.position, planet.transform.rotation).name = "planet";
					}
					PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
					if (ps != null)
					{
						// LoadStars also sets ps.ChosenStar and ps.ChosenPlanet from the '!' and
						// '^' lines. GetSceneMode needs both to build fileName inside
						// LoadOrCreate.
						ps.stars = LoadStars ();
					}
					LoadOrCreate ();
				} else {
					if (ls.loadStars)
					{
						LoadOrCreate();
					} else {
						LoadOrCreate ();
					}
				}
			} else {
				Debug.Log("no load object");
			}

			// The TimeRotate object, if present, is destroyed 0.75 seconds after loading starts.
			GameObject tr = GameObject.Find("TimeRotate");
			if (tr != null)
			{
				Destroy(tr.gameObject, .75f);
			}

			// If a pirate.txt file exists in the save folder, the pirateHat sprite is set to
			// opaque white.
			if (System.IO.File.Exists(folderName+"pirate.txt"))
			{
				GameObject.Find("pirateHat").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}
		}
		catch (Exception exc)
		{
			Debug.Log (exc.ToString ());
		}
	}

	/// <summary>
	/// The overworld path restores player stats without position and restores science, then tests
	/// Rocketry and takes its tables from MapTile. It either loads this mode's block or generates a
	/// new map, saves it with player data and rewrites the star list. The underworld path takes its
	/// tables from UnderworldGen. Outside the underworld save scene it switches to the "underworld"
	/// scene without saving; inside it, it loads or generates the level and then draws the map.
	/// </summary>
	public void LoadOrCreate ()
	{
		string sceneMode = GetSceneMode ();
		PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
		LoadSpecific ls = FindObjectOfType(typeof(LoadSpecific)) as LoadSpecific;

		if (sceneMode == "__OVERWORLD__")
		{
			//Check for surface tile gen, and gen if it doesn't exist
			bool plrec = LoadPlayerInfo(true);
			// Research is applied before CheckResearch below, so the Rocketry test sees the
			// restored state.
			LoadScience("no");
			researchStatus res = GameObject.Find("ScienceMenu").GetComponent<researchStatus>();
			bool rocket = false;
			if (res != null)
			{
				rocket = res.CheckResearch("Rocketry");
			}
			MapTile mt = FindObjectOfType(typeof(MapTile)) as MapTile;
			mapTileObjs = mt.MapObjs;
			mapTileMaterials = mt.MapMaterials;
			// A block counts as present only when the file has a line exactly equal to sceneMode,
			// as CheckForGen tests.
			if (System.IO.Directory.Exists(folderName) && CheckForGen(folderName+fileName, sceneMode))
			{
				LoadFromFile(folderName+fileName, true);
				// The rocket is added only on loads flagged loadStars. The flag is cleared on both
				// the load and the generate paths.
				if (rocket && ls.loadStars)
				{
					mt.AddRocket();
				}
				ls.loadStars = false;
				return;
			}
			// SaveToFile(true) also rewrites player.falData and the star markers. stars.falData is
			// then rewritten in full below with ChosenStar selected.
			mt.StartGen(rocket);
			ls.loadStars = false;
			SaveToFile(true, folderName+fileName);
			if (ps != null)
			{
				// Passing selectedOne -1 means only the star whose name equals ChosenStar.starName
				// is written with '!', and every other star gets '*'.
				string stars = saveStars (ps.stars, -1, ps.ChosenStar.starName);
				System.IO.File.WriteAllText(PathFile("stars.falData"), stars);
				if (plrec)
				{
					// The planet time is set only when a player file already existed before this
					// load.
					FindObjectOfType<timeOfDay>().SetToPlanet();
				}
			}

			if (HelpMenu != null)
			{
				// The help menu is spawned only after a fresh overworld generation, offset from
				// the camera position.
				Instantiate(HelpMenu,GameObject.Find("Camera").transform.position+new Vector3(0,-.38f,25f), HelpMenu.transform.rotation);
			}
		} else {
			//Check for underworld gen, and gen if it doesn't exist
			UnderworldGen uwg = FindObjectOfType(typeof(UnderworldGen)) as UnderworldGen;
			if (uwg != null)
			{
				mapTileObjs = uwg.MapObjs;
				mapTileMaterials = uwg.MapMaterials;
			}
			// overrideUnderworld is set before switching so the next scene's LoadPlayerInfo
			// restores inventory and equipment. SwapScenes is called with save false, so no scene
			// block is written for this scene.
			if (!underworldSave)
			{
				if (ps != null)
				{
					ps.overrideUnderworld = true;
					SwapScenes("underworld", false, ps.underworld);
				}
			} else {
				//Attempt to load file
				if (System.IO.File.Exists(folderName+fileName))
				{
					if (CheckForGen (folderName+fileName, sceneMode))
					{
						// Level 20 is never loaded from or saved to the scene file; it is
						// generated fresh each time.
						if (ps.underworld != 20)
						{
							LoadFromFile(folderName+fileName, true);
						} else {
							uwg.StartGen();
						}
					} else {
						uwg.StartGen();
						if (ps.underworld != 20)
						{
							SaveToFile(false, folderName+fileName);
						}
					}
				} else {
					uwg.StartGen();
					if (ps.underworld != 20)
					{
						SaveToFile(false, folderName+fileName);
					}
				}
			}
			// Runs on every underworld path, including the one that has just requested a scene
			// switch.
			FindObjectOfType<MapDraw>().CreateMap(false);
		}
	}

	public void SetBorders ()
	{
		GameObject baseWater = GameObject.Find ("baseWater");
	}

	/// <summary>
	/// A linear scan for an exact line match, so "__UNDERWORLD__3" does not match a line reading
	/// "__UNDERWORLD__30". A missing file gives false.
	/// </summary>
	public bool CheckForGen(string filename, string level)
	{
		if (System.IO.File.Exists(filename))
		{
			string[] lines = System.IO.File.ReadAllLines(filename);
			for (int i = 0; i < lines.Length; i ++)
			{
				if (lines[i] == level)
				{
					Debug.Log(lines[i]+":");
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// With save true, only the current scene block is written first. lvl -999 means leave
	/// PlanetSelect.underworld unchanged; any other value requires a PlanetSelect to exist.
	/// </summary>
	public void SwapScenes(string scene, bool save = true, int lvl = -999)
	{
		if (save)
		{
			SwapPrep ();
		}
		if (lvl != -999)
		{
			FindObjectOfType<PlanetSelect>().underworld = lvl;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene (scene);

	}

	/// <summary>
	/// Calls SaveToFile with player false, so player.falData and the star markers stay as they are,
	/// while science.falData is still rewritten.
	/// </summary>
	public void SwapPrep()
	{
		SaveToFile (false, folderName+fileName);
	}


	/// <summary>
	/// The "r" format with invariant culture gives round-trip digits and a '.' decimal point, which
	/// leaves ',' free to separate the parts. For example (1.5, 0, -2) becomes "1.5,0,-2".
	/// </summary>
	public string ConvertV3(Vector3 v)
	{
		return v.x.ToString("r", CultureInfo.InvariantCulture) + "," + v.y.ToString("r", CultureInfo.InvariantCulture) + "," + v.z.ToString("r", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Any input that does not split into exactly three parts yields the zero vector. For example
	/// "empty" has no commas and gives (0,0,0).
	/// </summary>
	public Vector3 FromStringV3(string v)
	{
		string[] s = v.Split (",".ToCharArray ());
		float x = 0;
		float y = 0;
		float z = 0;
		if (s.Length == 3)
		{
			x = (float)Convert.ToDouble(s[0], CultureInfo.InvariantCulture);
			y = (float)Convert.ToDouble(s[1], CultureInfo.InvariantCulture);
			z = (float)Convert.ToDouble(s[2], CultureInfo.InvariantCulture);
		}

		return new Vector3 (x, y, z);
	}

	/// <summary>
	/// Serialises one container child as several "\r\n"-separated lines whose first line is the
	/// marker that LoadFromFile dispatches on. Floor tiles and non-underworld water tiles become
	/// '?' mesh records. Everything else becomes ptype, type index, position, Euler rotation,
	/// optional component lines, then data lines. The line order here must match the offsets
	/// LoadObj reads.
	/// </summary>
	public string FormatObj(GameObject g, string ptype)
	{

		string ret = "";
		// "+" marks a record with no component data; LoadObj skips all component restoring when it
		// reads "+" at start+3.
		string data = "+";
		int type = 0;
		//SPECIAL TILE
		if (g.tag == "floor")
		{
			MeshFilter mf = g.GetComponent<MeshFilter>();
			MeshRenderer me = g.GetComponent<MeshRenderer>();
			if (mf != null && me != null)
			{
				ret += "?\r\n";
				string materialName = me.material.name.Replace(" (Instance)", "");
				type = 0;
				// If no material name matches, the index stays 0.
				for (int j = 0; j < mapTileMaterials.Length; j ++)
				{
					if (materialName == mapTileMaterials[j].name)
					{
						type = j;
						break;
					}
				}
				ret += type + "\r\n";
				ret += "floor\r\n";
				

				//Save vertices
				ret += ConvertV3(mf.mesh.vertices[0]);
				ret += "\r\n";

				{
					int t = 0;
					foreach (int tris in mf.mesh.triangles)
					{
						ret += tris.ToString();
						// Commas go only between indices, for example "0,2,1,2,3,1", with no
						// trailing comma.
						if (t++ <mf.mesh.triangles.Length-1)
						{
							ret += ",";
						}
					}
				}
				ret += "\r\n";
				// LoadObj repeats this same name test on the loaded material. The two must agree,
				// or the edge flag is read from the wrong line.
				if (!me.material.name.Contains("Stone") && !me.material.name.Contains("GG") && !me.material.name.Contains("Lava"))
				{
					// The order _Merge, _MergeGreen, _SlopeX, _SlopeY matches obj[start+4] through
					// obj[start+7] in LoadObj.
					ret += ((double)me.material.GetFloat("_Merge")).ToString("r") + "\r\n";
					ret += ((double)me.material.GetFloat("_MergeGreen")).ToString("r")+"\r\n";
					ret += ((double)me.material.GetFloat("_SlopeX")).ToString("r")+"\r\n";
					ret += ((double)me.material.GetFloat("_SlopeY")).ToString("r")+"\r\n";
				}
				BoxCollider bc = g.GetComponent<BoxCollider>();
				// A tile that has a BoxCollider is rebuilt as an edge tile with a box collider;
				// any other tile gets a MeshCollider.
				ret += (bc != null).ToString() + "\r\n";

			}
			return ret;
		}

		// The material index comes from the tag: ocean 0, lava 1, water 9. This triangle list ends
		// with a comma, so "0,2,1,2,3,1," splits into 7 parts; LoadObj drops the 7 % 3 = 1
		// leftover and keeps 6 indices.
		if (g.tag == "ocean" || g.tag == "water" || g.tag == "lava")
		{
			// Objects whose name contains "underworld" fall through and are saved as ordinary
			// objects.
			if (!g.name.Contains("underworld"))
			{
				MeshFilter mf = g.GetComponent<MeshFilter>();
				int materialIndex = 0;
				if (g.tag == "water")
				{
					materialIndex = 9;
				}
				if (g.tag == "lava")
				{
					materialIndex = 1;
				}
				if (mf != null)
				{
					ret += "?\r\n";
					ret += materialIndex + "\r\n";
					ret += g.tag + "\r\n";
					//Save vertices
					ret += ConvertV3(mf.mesh.vertices[0]);
					ret += "\r\n";
					foreach (int tris in mf.mesh.triangles)
					{
						ret += tris.ToString() + ",";
					}
					ret += "\r\n";
					{
						BoxCollider bc = g.GetComponent<BoxCollider>();
						ret += (bc != null).ToString() + "\r\n";
					}
				}
				// With no MeshFilter the record is an empty string, which still becomes an empty
				// line in the file.
				return ret;
			}
		}

		//GROW stuff
		CropGrow cg = g.GetComponent<CropGrow>();
		if (cg != null)
		{
			data = cg.crnt.ToString("r");
		} else {
			CropGrow[] cgc = g.GetComponentsInChildren<CropGrow>();
			if (cgc.Length != 0)
			{
				data = "";
				for (int i = 0; i < cgc.Length; i ++)
				{
					data += cgc[i].crnt.ToString("r");
					if (i < cgc.Length-1)
					{
						data += ":";
					}
				}
			} else {
				BeeMove bm = g.GetComponent<BeeMove>();
				if (bm != null)
				{
					data = bm.bhv.transform.position.x.ToString("r") + ":" + bm.bhv.transform.position.y.ToString("r") + ":" + bm.honey.ToString("r") + ":" + bm.moveRight.ToString();
				} else {
					harvestOnClick hc = g.GetComponent<harvestOnClick>();
					if (hc != null)
					{
						data = hc.quantity.ToString();
						data += ":" + hc.grow.ToString("r");
					} else {
						beeHive bh = g.GetComponent<beeHive> ();
						if (bh != null)
						{
							data = bh.honey.ToString("r") + ":" + bh.Population.ToString();
						}
					}
				}
			}
		}

		//tiles
		for (int j = 0; j < mapTileObjs.Length; j ++)
		{
			if (g.name.Contains(mapTileObjs[j].name))
			{
				type = j;
				break;
			}
		}
		ret += ptype + "\r\n";
		ret += type;
		ret += "\r\n";
		ret += ConvertV3 (g.transform.position);
		ret += "\r\n";
		ret += ConvertV3 (g.transform.rotation.eulerAngles);
		ret += "\r\n";

		// Component lines follow the rotation line, which is where LoadObj reads them at start+3.
		MoveTinGuard mt = g.GetComponent<MoveTinGuard> ();
		if (mt != null)
		{
			ret += mt.GetSave();
		}

		GroundPlant gp = g.GetComponent<GroundPlant>();
		if (gp != null)
		{
			ret += gp.finished.ToString () + "\r\n";
			ret += gp.current.ToString("r") + "\r\n";
		}

		FairyHut fh = g.GetComponent<FairyHut>();
		if (fh != null)
		{
			ret += fh.HutID + "\r\n";
			ret += fh.HutName + "\r\n";
			ret += fh.TaskAssignment + "\r\n";
		}

		FairyControl fct = g.GetComponent<FairyControl> ();
		if (fct != null)
		{
			ret += fct.CreateSave ();
		}

		GrowHut gh = g.GetComponent<GrowHut>();
		if (gh != null)
		{
			ret += gh.current.ToString("r") + "\r\n";
		}

		FairyMove fm = g.GetComponent<FairyMove> ();
		if (fm != null)
		{
			ret += fm.CreateSave ();
		}

		// A building record adds either nine "name,qty:" chest entries or the data line. It then
		// adds a production line "first:curTime:curHarvest:maxHarvest", or a usable-item line
		// "mode#fuel#name:qt,...". LoadObj reads these at start+3 and start+4 and tells the second
		// line's kind apart by '#'.
		if (ptype == "$")
		{
			chestStore cs = g.GetComponent<chestStore>();
			if (cs != null)
			{
				data = "";
				// Exactly nine slots are written, so itms and qty must each hold at least nine
				// entries.
				for (int i = 0; i < 9; i ++)
				{
					data += cs.itms[i] + "," + cs.qty[i].ToString();
					data += ":";
				}
				ret += data;
				ret += "\r\n";
			} else {
				ret += data;
				ret += "\r\n";
			}

			ProductionBuilding cb = g.GetComponent<ProductionBuilding>();
			if (cb != null)
			{
				data = "";
				data += cb.first + ":" + cb.curTime.ToString("r") + ":" + cb.curHarvest.ToString() + ":" + cb.maxHarvest.ToString();
				ret += data;
				ret += "\r\n";
			} else {
				UsableItem usi = g.GetComponent<UsableItem>();
				if (usi != null)
				{
					ret += usi.mode + "#";
					ret += usi.fuel.ToString() + "#";
					if (usi.q_name != null)
					{
						for (int i = 0; i < usi.q_name.Count; i ++)
						{
							ret += usi.q_name[i].name + ":" + usi.q_name[i].qt.ToString();
							ret += ",";
						}
					}
					ret += "\r\n";
				} else {
					// The usable item may sit on a child; it is written in the same format.
					usi = g.GetComponentInChildren<UsableItem>();
					if (usi != null)
					{
						ret += usi.mode + "#";
						ret += usi.fuel.ToString() + "#";
						if (usi.q_name != null)
						{
							for (int i = 0; i < usi.q_name.Count; i ++)
							{
								ret += usi.q_name[i].name + ":" + usi.q_name[i].qt.ToString();
								ret += ",";
							}
						}
						ret += "\r\n";
					}
				}
			}
		} else {
			// Non-building records end with the data line, which is "+" when no component matched.
			ret += data;
			ret += "\r\n";
		}

		return ret;
	}


	/// <summary>
	/// Produces one entry per direct child in hierarchy order, and each entry may contain several
	/// lines. Grandchildren are reached only through FormatObj's child-component lookups.
	/// </summary>
	public string[] FormatToFile(GameObject gm, string ptype)
	{
		string[] save = new string[gm.transform.childCount];
		for (int i = 0; i < gm.transform.childCount; i ++)
		{
			Transform t = gm.transform.GetChild(i);
			save[i] = FormatObj(t.gameObject, ptype);
		}
		return save;
	}

	/// <summary>
	/// Returns "__OVERWORLD__" or "__UNDERWORLD__N", and sets fileName to
	/// "&lt;star&gt;_&lt;planet&gt;.falData" when a PlanetSelect exists. A '?' line in
	/// player.falData followed by anything other than "_" forces underworld mode with that level.
	/// Otherwise levels 0 to 12 and 20 map to underworld. For example, underworld 3 gives
	/// "__UNDERWORLD__3", while -1 gives the overworld.
	/// </summary>
	public string GetSceneMode()
	{
		string ret = "__OVERWORLD__";
		PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
		string pData = folderName+"player.falData";
		if (System.IO.File.Exists(pData))
		{
			string[] psave = System.IO.File.ReadAllLines(pData);
			for (int i = 0; i < psave.Length; i ++)
			{
				if (psave[i].Length > 0)
				{
					// The line after '?' holds the saved level, or "_" when the player was on the
					// surface.
					if (psave[i][0] == '?' && ps != null && psave[i+1] != "_")
					{
						ps.underworld = Convert.ToInt16(psave[i+1]);
						ret = "cancel";
					}
				}
			}
		}
		if (ps != null && ret != "cancel")
		{
			fileName = ps.ChosenStar.starName+"_"+ps.ChosenPlanet.name+".falData";
			int underworld = ps.underworld;
			if ((underworld >= 0 && underworld <= 12) || underworld == 20)
			{
				ret = "__UNDERWORLD__"+underworld.ToString();
				UnderworldGen uwg = FindObjectOfType(typeof(UnderworldGen)) as UnderworldGen;
				// Only this range branch loads mapTileObjs from UnderworldGen; the "cancel" path
				// below leaves the table as it was.
				mapTileObjs = uwg.MapObjs;
			}
		}

		if (ret == "cancel")
		{
			fileName = ps.ChosenStar.starName+"_"+ps.ChosenPlanet.name+".falData";
			ret = "__UNDERWORLD__"+ps.underworld.ToString();
		}

		Debug.Log(ret);
		return ret;
	}

	/// <summary>
	/// "TOSURFACE" changes only the line after '?' in the existing file, writing "_" for level -1
	/// or the given level. Any other scene rebuilds the whole file: '@' with two positions, '&amp;'
	/// stats, '~' discoveries, '!' followed by '*' slot triples, the '^' equipment block, and '?'
	/// with the level. The other scene's position, and for underworld saves the stored time, are
	/// read before the old file is deleted.
	/// </summary>
	public void SavePlayerInfo(string scene="empty", int underworldLevel=-1)
	{
		GameObject scn = GameObject.Find("SceneContainer");
		InventorySquares inv = FindObjectOfType(typeof(InventorySquares)) as InventorySquares;

		string pData = folderName+"player.falData";
		string ret = "";
		if (scene == "TOSURFACE")
		{
			if (System.IO.File.Exists(pData))
			{
				string[] psave = System.IO.File.ReadAllLines(pData);
				for (int i = 0; i < psave.Length; i ++)
				{
					if (psave[i].Length > 0)
					{
						if (psave[i][0] == '?')
						{
							if (underworldLevel == -1)
							{
								psave[i+1] = "_";
							} else {
								psave[i+1] = underworldLevel.ToString();
							}
						}
					}
				}
				System.IO.File.WriteAllLines(pData, psave);
			}
		} else {
			string otherPosition = "empty";
			float savedTime = -1;
			float savedIncrement = -1;

			//store underworld data if loaded as the surface data.
			if (System.IO.File.Exists(pData))
			{
				string[] psave = System.IO.File.ReadAllLines(pData);
				for (int i = 0; i < psave.Length; i ++)
				{
					if (psave[i].Length > 0)
					{
						// '@' is followed by the overworld position and then the underworld
						// position. The entry that does not belong to this scene is kept, and the
						// current scene's position is written in its slot below.
						if (psave[i][0] == '@')
						{
							if (underworldSave == true)
							{
								otherPosition = psave[i+1];
							} else {
								otherPosition = psave[i+2];
							}
						}
						if (psave[i][0] == '^')
						{
							if (underworldSave == true)
							{
								// These offsets from '^' are the time and increment lines of the
								// equipment block written further down.
								savedTime = (float)Convert.ToDouble(psave[i+14]);
								savedIncrement = (float)Convert.ToDouble(psave[i+15]);
							}
						}
					}
				}
				System.IO.File.Delete(pData);
			}

			ret = "@\r\n";
			if (underworldSave == true)
			{
				ret += otherPosition;
				ret += "\r\n";
				ret += ConvertV3(scn.transform.position);
			} else {
				ret += ConvertV3(scn.transform.position);
				ret += "\r\n";
				ret += otherPosition;
			}
			Consume cn = FindObjectOfType(typeof(Consume)) as Consume;
			shotHit sh = FindObjectOfType(typeof(shotHit)) as shotHit;
			energyLevel el = FindObjectOfType(typeof(energyLevel)) as energyLevel;
			ret += "\r\n";

			//kept in same order, but saved with indicators
			ret += "&\r\n";
			// The order Order, Chaos, hp, currentE, MaxEnergy, maxhp, xp, then one line per level
			// matches LoadPlayerInfo's reads at i+1 through i+7 and from i+8 onward.
			ret += cn.Order.ToString()+"\r\n";
			ret += cn.Chaos.ToString()+"\r\n";
			ret += sh.hp.ToString("r")+"\r\n";
			ret += el.currentE.ToString("r")+"\r\n";
			ret += el.MaxEnergy.ToString("r")+"\r\n";
			ret += sh.maxhp.ToString("r")+"\r\n";
			ret += cn.xp.ToString()+"\r\n";
			for (int i = 0; i < cn.Levels.Length; i ++)
			{
				ret += cn.Levels[i].Value.ToString()+"\r\n";
			}

			ret += "\r\n";

			ret += "~\r\n";
			if (inv.discovered.Count > 0)
			{
				for (int i = 0; i < inv.discovered.Count; i ++)
				{
					ret += inv.discovered[i]+":";
				}
			} else {
				// An empty discovery list is written as ":::", which splits into empty names that
				// loading skips.
				ret += ":::";
			}
			ret += "\r\n";
			ret += "!\r\n";

			// Slots are written in GetComponentsInChildren order. Loading assigns slot indices in
			// the order the '*' entries appear.
			ItemSlot[] slots = inv.GetComponentsInChildren<ItemSlot>();

			for (int i = 0; i < slots.Length; i ++)
			{
				ret += "*\r\n";
				ret += slots[i].Name+"\r\n";
				ret += slots[i].quantity.ToString()+"\r\n";
			}

			equipInfo ei = FindObjectOfType(typeof(equipInfo)) as equipInfo;
			if (ei != null)
			{
				ret += "\r\n";
				// The '^' block offsets are: 1-5 tool checks, 6-7 weapon, 8-9 fishing item, 10-13
				// colours, 14-15 time and increment, 16-17 second weapon.
				ret += "^\r\n";
				ret += ei.axe.Checked.ToString()+"\r\n";
				ret += ei.pick.Checked.ToString()+"\r\n";
				ret += ei.fish.Checked.ToString()+"\r\n";
				ret += ei.wheel.Checked.ToString()+"\r\n";
				ret += ei.weapon.Checked.ToString()+"\r\n";
				ret += ei.weaponEq.Name.ToString()+"\r\n";
				ret += ei.weaponEq.quantity.ToString()+"\r\n";
				ret += ei.fishEq.Name.ToString()+"\r\n";
				ret += ei.fishEq.quantity.ToString()+"\r\n";
				ret += GameObject.Find("colorBody").GetComponent<ChangeColor>().Save()+"\r\n";
				ret += GameObject.Find("colorHead").GetComponent<ChangeColor>().Save()+"\r\n";
				ret += GameObject.Find("colorTie").GetComponent<ChangeColor>().Save()+"\r\n";
				ret += GameObject.Find("colorArm").GetComponent<ChangeColor>().Save()+"\r\n";
				// The stored time replaces the live time only when the caller passes "UNDERWORLD";
				// the default scene argument uses timeOfDay's current values.
				if (scene == "UNDERWORLD" && savedTime != -1)
				{
					ret += savedTime.ToString("r") + "\r\n";
				} else {
					ret += FindObjectOfType<timeOfDay>().Time.ToString("r") + "\r\n";
				}
				if (scene == "UNDERWORLD" && savedIncrement != -1)
				{
					ret += savedIncrement.ToString("r") + "\r\n";
				} else {
					ret += FindObjectOfType<timeOfDay>().incr.ToString("r") + "\r\n";
				}

				ret += ei.secondWep.Name.ToString()+"\r\n";
				ret += ei.secondWep.quantity.ToString()+"\r\n";
			}

			//underworld
			ret += "?\r\n";
			PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
			// Level 20 is outside 0 to 12, so it is written as "_", and GetSceneMode never forces
			// level 20 from this file.
			if (ps.underworld >= 0 && ps.underworld <= 12)
			{
				ret += ps.underworld.ToString();
			} else {
				ret += "_";
			}
		}
		if (scene != "TOSURFACE")
		{
			System.IO.File.WriteAllText (pData, ret);
		}
		return;
	}

	/// <summary>
	/// Returns false when no player file exists. Otherwise it scans every line for marker
	/// characters and applies them. loadPos true skips the '@' position, and '*' slot entries count
	/// only after the '!' line has been seen.
	/// </summary>
	public bool LoadPlayerInfo(bool loadPos=false)
	{
		string pData = folderName+"player.falData";
		if (!System.IO.File.Exists(pData))
		{
			return false;
		}
		GameObject scn = GameObject.Find("SceneContainer");
		InventorySquares inv = FindObjectOfType(typeof(InventorySquares)) as InventorySquares;
		Consume cn = FindObjectOfType(typeof(Consume)) as Consume;
		shotHit sh = FindObjectOfType(typeof(shotHit)) as shotHit;
		energyLevel el = FindObjectOfType(typeof(energyLevel)) as energyLevel;
		PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
		string[] save = System.IO.File.ReadAllLines(pData);
		bool inventory = false;
		int slot = 0;
		for (int i = 0; i < save.Length; i ++)
		{
			if (save[i].Length > 0)
			{
				if (save[i][0] == '@' && loadPos == false)
				{
					// In the underworld scene, "empty" in the second slot falls back to the first
					// position.
					if (underworldSave == true && save[i+2] != "empty")
					{
						scn.transform.position = FromStringV3(save[i+2]);
					} else if (save[i+1] != "empty") {
						scn.transform.position = FromStringV3(save[i+1]);
					}
				} else if (inventory == true && save[i][0] == '*') {
					// Inventory and equipped items are applied when overrideUnderworld is set or
					// this is not the underworld scene. In the underworld scene without the
					// override they are left untouched.
					if (ps.overrideUnderworld)
					{
						inv.SetItem(save[i+1], Convert.ToInt32(save[i+2]), slot++);
					} else if (!underworldSave)
					{
						inv.SetItem(save[i+1], Convert.ToInt32(save[i+2]), slot++);
					}
				}

				if (save[i][0] == '!')
				{
					inventory = true;
				}
				if (save[i][0] == '^')
				{
					equipInfo ei = FindObjectOfType(typeof(equipInfo)) as equipInfo;
					if (ei != null)
					{
						ei.axe.CheckSet(Convert.ToBoolean(save[i+1]));
						ei.pick.CheckSet(Convert.ToBoolean(save[i+2]));
						ei.fish.CheckSet(Convert.ToBoolean(save[i+3]));
						ei.wheel.CheckSet(Convert.ToBoolean(save[i+4]));
						ei.weapon.CheckSet(Convert.ToBoolean(save[i+5]));
						if (ps.overrideUnderworld)
						{
							ei.weaponEq.SetItemInfo(save[i+6], Convert.ToInt16(save[i+7]), false);
						} else if (!underworldSave) {
							ei.weaponEq.SetItemInfo(save[i+6], Convert.ToInt16(save[i+7]), false);
						}
						//Adding support for new features carefully
						if (save.Length > i+15)
						{
							if (ps.overrideUnderworld)
							{
								ei.fishEq.SetItemInfo(save[i+8], Convert.ToInt16(save[i+9]), false);
							} else if (!underworldSave) {
								ei.fishEq.SetItemInfo(save[i+8], Convert.ToInt16(save[i+9]), false);
							}
							ChangeColor[] colors = FindObjectsOfType(typeof(ChangeColor)) as ChangeColor[];
							foreach (ChangeColor cc in colors)
							{
								if (cc.gameObject.name == "colorBody")
								{
									// A stored "none" leaves that colour as it is.
									if (save[i+10] != "none")
									{
										cc.LoadIn(save[i+10]);
									}
								}
								if (cc.gameObject.name == "colorHead")
								{
									if (save[i+11] != "none")
									{
										cc.LoadIn(save[i+11]);
									}
								}
								if (cc.gameObject.name == "colorTie")
								{
									if (save[i+12] != "none")
									{
										cc.LoadIn(save[i+12]);
									}
								}
								if (cc.gameObject.name == "colorArm")
								{
									if (save[i+13] != "none")
									{
										cc.LoadIn(save[i+13]);
									}
								}
							}
							FindObjectOfType<timeOfDay>().Time = (float)Convert.ToDouble(save[i+14]);
							FindObjectOfType<timeOfDay>().incr = (float)Convert.ToDouble(save[i+15]);
							if (ps.overrideUnderworld)
							{
								ei.secondWep.SetItemInfo(save[i+16], Convert.ToInt16(save[i+17]), false);
							} else if (!underworldSave) {
								ei.secondWep.SetItemInfo(save[i+16], Convert.ToInt16(save[i+17]), false);
							}
						}
					}
				}

				if (save[i][0] == '&')
				{
					// A stored "False" leaves that stat unchanged.
					if (save[i+1] != "False")
					{
						cn.Order = Convert.ToInt16(save[i+1]);
					}
					if (save[i+2] != "False")
					{
						cn.Chaos = Convert.ToInt16(save[i+2]);
					}
					sh.hp = (float)Convert.ToDouble(save[i+3]);
					el.currentE = (float)Convert.ToDouble(save[i+4]);
					el.MaxEnergy = (float)Convert.ToDouble(save[i+5]);
					sh.maxhp = (float)Convert.ToDouble(save[i+6]);
					if (save[i+7] != "False")
					{
						cn.xp = Convert.ToInt32(save[i+7]);
					}
					// Levels start at i+8, and a line beginning with '~' is not parsed as a level.
					int levelStart = i + 8;
					for (int j = 0; j < cn.Levels.Length; j ++)
					{
						if (save[levelStart+j][0] != '~')
						{
							cn.Levels[j].Value = Convert.ToInt32(save[levelStart+j]);
						}
					}
				}

				if (save[i][0] == '~')
				{
					// Empty pieces and names already present are skipped. For example,
					// "Wood:Stone:" adds Wood and Stone once each.
					string[] names = save[i+1].Split(":".ToCharArray());
					if (names.Length != 0)
					{
						for (int j = 0; j < names.Length; j ++)
						{
							if (names[j] != null)
							{
								if (names[j].Length > 0)
								{
									if (!inv.discovered.Contains(names[j]))
									{
										inv.discovered.Add(names[j]);
									}
								}
							}
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Writes two lines per research entry: its name, then "*" if researched or "0" if not, for
	/// example "Rocketry" then "*".
	/// </summary>
	public void SaveScience()
	{
		string ret = "";
		string pData = folderName+"science.falData";
		if (System.IO.File.Exists(pData))
		{
			System.IO.File.Delete (pData);
		}

		researchStatus rs = FindObjectOfType(typeof(researchStatus)) as researchStatus;
		for (int i = 0; i < rs.researchNames.Length; i ++)
		{
			ret += rs.researchNames[i] + "\r\n";
			string state = "!";
			if (rs.status[i] == true)
			{
				state = "*";
			} else {
				state = "0";
			}
			ret += state + "\r\n";
		}
		System.IO.File.WriteAllText (pData, ret);
		return;
	}

	/// <summary>
	/// Returns false when the file is missing. With "no", every name at an even line whose next
	/// line starts with '*' is marked researched. With any other spec, it returns whether that
	/// entry is '*', and returns true when the spec is not found.
	/// </summary>
	public bool LoadScience(string spec = "no")
	{
		string pData = folderName+"science.falData";
		string[] psave;
		if (System.IO.File.Exists(pData))
		{
			psave = System.IO.File.ReadAllLines(pData);
		} else {
			return false;
		}
		if (spec == "no")
		{
			researchStatus rs = FindObjectOfType(typeof(researchStatus)) as researchStatus;
			PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
			for (int i = 0; i < psave.Length; i ++)
			{
				if (i%2 == 0 && psave[i+1][0] == '*')
				{
					rs.SetResearch(psave[i]);
				}
			}
		} else {
			//return true or false if research is available for spec
			for (int i = 0; i < psave.Length; i ++)
			{
				if (psave[i] == spec)
				{
					if (psave[i+1][0] == '*')
					{
						return true;
					} else {
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Moves the selection markers in stars.falData: only the current star keeps '!' and the rest
	/// become '*'; only the chosen planet keeps '^' and the rest become '@'. For example, moving
	/// from star A to star B turns "!A" into "*A" and "*B" into "!B". Planets are matched by name
	/// alone, and lines of one character or fewer are skipped.
	/// </summary>
	public void UpdatePlayerLocation()
	{
		PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
		string[] load = System.IO.File.ReadAllLines(PathFile("stars.falData"));
		for (int i = 0; i < load.Length; i ++)
		{
			if (load[i].Length > 1)
			{
				if (load[i][0] == '!' && load[i] != "!"+ps.ChosenStar.starName)
				{
					load[i] = load[i].Replace('!', '*');
				}
				if (load[i][0] == '^' && load[i] != "^"+ps.ChosenPlanet.name)
				{
					load[i] = load[i].Replace('^', '@');
				}
				if (load[i] == "*"+ps.ChosenStar.starName)
				{
					load[i] = "!"+ps.ChosenStar.starName;
				}
				if (load[i] == "@"+ps.ChosenPlanet.name)
				{
					load[i] = "^"+ps.ChosenPlanet.name;
				}
			}
		}
		System.IO.File.WriteAllLines(PathFile("stars.falData"), load);
	}


	/// <summary>
	/// Writes the current scene block, first writing player info and star markers if requested, and
	/// science every time. For an existing file, blocks with other headers are kept and the old
	/// block for this mode is dropped. Then the header, foliage, tiles and buildings are appended,
	/// so each save moves the current block to the end.
	/// </summary>
	public void SaveToFile (bool player=true, string file="testSave.falData")
	{
		string sceneMode = GetSceneMode ();
		Debug.Log ("saving "+sceneMode);

		if (player)
		{
			SavePlayerInfo ();
			UpdatePlayerLocation ();
		}

		SaveScience ();

		if (System.IO.File.Exists(file))
		{
			List<string> Saver = new List<string>();
			bool overwrite = false;
			string[] allTxt = System.IO.File.ReadAllLines(file);
			for (int i = 0; i < allTxt.Length; i ++)
			{
				// Any line containing "__" is treated as a header. Lines before the first header
				// are dropped because overwrite starts false.
				if (allTxt[i].Contains("__"))
				{
					if (allTxt[i] != sceneMode)
					{
						Debug.Log(sceneMode +" : "+allTxt[i]);
						overwrite = true;
					} else {
						Debug.Log (sceneMode +" + "+allTxt[i]);
						overwrite = false;
					}
				}
				if (overwrite)
				{
					Saver.Add (allTxt[i]);
				}
			}
			// The order is foliage '@', tiles '!', buildings '$'; mesh tiles among the MTiles
			// children keep their own '?' marker.
			string[] fol = FormatToFile(Folliage, "@");
			string[] mtil = FormatToFile (MTiles, "!");
			string[] bld = FormatToFile (Buildings, "$");
			string[] sN = new string[]{sceneMode};
			string[] lines = new string[Saver.Count+sN.Length+fol.Length+mtil.Length+bld.Length];
			Saver.ToArray().CopyTo(lines, 0);
			sN.CopyTo(lines, Saver.Count);
			fol.CopyTo(lines, Saver.Count + sN.Length);
			mtil.CopyTo(lines, Saver.Count + sN.Length + fol.Length);
			bld.CopyTo(lines, Saver.Count + sN.Length + fol.Length + mtil.Length);
			System.IO.File.WriteAllLines(file, lines);
		} else {
			List<string> Saver = new List<string>();
			string[] fol = FormatToFile(Folliage, "@");
			string[] mtil = FormatToFile(MTiles, "!");
			string[] bld = FormatToFile(Buildings, "$");
			//--Scene type -- __OVERWORLD__ vs __UNDERWORLD__N
			Saver.Add (sceneMode);
			Saver.AddRange (fol);
			Saver.AddRange (mtil);
			Saver.AddRange (bld);
			System.IO.File.WriteAllLines (file, Saver.ToArray());
		}
	}


	/// <summary>
	/// With the flag set, player info including position and science are restored first. Only lines
	/// inside the block whose header equals the current scene mode are read, and a line containing
	/// a marker starts LoadObj on the line after it. Afterwards the tile container is rotated and
	/// bees are linked to hives.
	/// </summary>
	public void LoadFromFile(string file, bool underworld = false)
	{
		if (underworld)
		{
			LoadPlayerInfo ();
			LoadScience();
		}
		string[] lines = System.IO.File.ReadAllLines (file);
		string sceneMode = GetSceneMode ();
		bool getting = false;


		for (int i = 0; i < lines.Length; i ++)
		{
			if (lines[i].Contains("__"))
			{
				if (lines[i] == sceneMode)
				{
					getting = true;
					Debug.Log (getting +" "+ sceneMode);
				} else {
					getting = false;
				}
			}
			// Markers are matched with Contains and tested in the order '!', '@', '$', '?'. Any
			// line in the block that contains one of these characters therefore starts a LoadObj
			// call.
			if (lines[i].Contains("!") && getting == true)
			{
				LoadObj(lines, i+1, "MTiles");
			} else if (lines[i].Contains("@") && getting == true) {
				LoadObj(lines, i+1, "Folliage");
			} else if (lines[i].Contains("$") && getting == true) {
				LoadObj(lines, i+1, "Buildings");
			} else if (lines[i].Contains("?") && getting == true) {
				LoadObj(lines, i+1, "MeshTiles");
			}
		}

		MapTile mt = FindObjectOfType(typeof(MapTile)) as MapTile;
		if (mt != null)
		{
			if (mt.rotate != null)
			{
				// The tile container takes the rotation of MapTile.rotate if one is set, otherwise
				// that of the object named "rotate".
				MTiles.transform.rotation = mt.rotate.transform.rotation;
			} else {
				MTiles.transform.rotation = GameObject.Find("rotate").transform.rotation;
			}
		} else {
			MTiles.transform.rotation = GameObject.Find("rotate").transform.rotation;
		}

		SetBorders ();
		// Runs after every object exists, so each bee's saved hive position can be matched against
		// the placed hives.
		AssignBees ();
	}

	/// <summary>
	/// Builds a tile under MTiles from a Square. Edge tiles get a 4x4x4 BoxCollider centred on the
	/// first corner plus (2,2,0); other tiles get a MeshCollider that uses the built mesh. Ocean
	/// and water tiles get ShowHook and are renamed "Sea" and "SvaWater".
	/// </summary>
	GameObject LoadTile(MapTile.Square sq, string tag="floor", bool edge=false)
	{
		GameObject tile = new GameObject();
		tile.transform.parent = MTiles.transform;

		tile.AddComponent<MeshRenderer>();
		tile.AddComponent<MeshFilter>();
		if (sq.Edge)
		{
			tile.AddComponent<BoxCollider>();
			BoxCollider BC = tile.GetComponent<BoxCollider>();
			BC.size = new Vector3(4,4,4);
			BC.center = sq.CornerPoints[0]+new Vector3(2,2,0);
		} else {
			tile.AddComponent<MeshCollider>();
		}
		tile.tag = tag;
		tile.name = sq.TileName;

		{
			MeshRenderer MR = tile.GetComponent<MeshRenderer>();
			// Reading MR.material gives this renderer its own material instance, so the SetFloat
			// calls below change only this tile.
			MR.material = sq.Shade;
			// Slope is set only when either component is positive, and merge values only when
			// non-negative. Loaded tiles default merge to 0, so 0 is still applied.
			if (sq.MergeSlope.x > 0 || sq.MergeSlope.y > 0)
			{
				MR.material.SetFloat("_SlopeX", sq.MergeSlope.x);
				MR.material.SetFloat("_SlopeY", sq.MergeSlope.y);
			}
			if (sq.Merge >= 0)
			{
				MR.material.SetFloat("_Merge", sq.Merge);
			}
			if (sq.GMerge >= 0)
			{
				MR.material.SetFloat("_MergeGreen", sq.GMerge);
			}
		}
		MeshFilter MF = tile.GetComponent<MeshFilter>();
		MeshCollider MC = tile.GetComponent<MeshCollider>();
		if (tag == "ocean")
		{
			tile.AddComponent<ShowHook>();
			tile.name = "Sea";
		}
		if (tag == "water")
		{
			tile.AddComponent<ShowHook>();
			tile.name = "SvaWater";
		}
		Mesh mesh = MF.mesh;
		mesh.Clear();
		mesh.vertices = sq.CornerPoints;
		mesh.triangles = sq.Triangles;
		mesh.uv = sq.Uvs;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		if (MC != null)
		{
			MC.sharedMesh = mesh;
		}

		return tile;
	}

	/// <summary>
	/// start is the line after the marker. Mesh tiles read material index, tag, corner, triangles,
	/// then the shader floats and edge flag. Other objects read type index, position, rotation,
	/// then component data at start+3 and a second building line at start+4. An index at or beyond
	/// the prefab table's length loads nothing, and an empty table blocks mesh tiles as well.
	/// </summary>
	public void LoadObj(string[] obj, int start, string parent)
	{
		string f = obj[start];
		int objIndex = 0;
		//if mesh tile don't convert to int
		if (parent != "MeshTiles")
		{
			objIndex = Convert.ToInt16(f);
		}
		if (objIndex < mapTileObjs.Length)
		{
			if (parent == "MeshTiles")
			{
				//Tagtype
				string tag = obj[start+1];
				//texture ID
				int materialIndex = Convert.ToInt32(obj[start+0]);
				float merge = 0;
				float gmerge = 0;
				float slopeX = 0;
				float slopeY = 0;
				bool edge = false;
				Vector3 corner = FromStringV3(obj[start+2]);
				// The corners are ordered (0,0), (4,0), (0,4), (4,4) relative to the saved corner,
				// matching the UV order below.
				Vector3[] corners = new Vector3[]{corner, corner+new Vector3(4,0,0), corner+new Vector3(0,4,0),corner+new Vector3(4,4,0)};
				string[] tris = obj[start+3].Split(",".ToCharArray());
				// A trailing partial triple is dropped, so 7 pieces keep 6. Empty pieces stay 0.
				int extra = tris.Length%3;
				int[] triangles = new int[tris.Length-extra];
				for (int i = 0; i < triangles.Length; i ++)
				{
					if (tris[i].Length > 0)
					{
						triangles[i] = Convert.ToInt32(tris[i]);
					}
				}

				// This mirrors FormatObj's material-name test. Ocean, water and lava records
				// always take their edge flag from start+4.
				if (tag == "floor" && !mapTileMaterials[materialIndex].name.Contains("Stone") && !mapTileMaterials[materialIndex].name.Contains("GG") && !mapTileMaterials[materialIndex].name.Contains("Lava"))
				{
					merge = (float)Convert.ToDouble(obj[start+4]);
					gmerge = (float)Convert.ToDouble(obj[start+5]);
					slopeX = (float)Convert.ToDouble(obj[start+6]);
					slopeY = (float)Convert.ToDouble(obj[start+7]);
					edge = Convert.ToBoolean(obj[start+8]);
				} else {
					edge = Convert.ToBoolean(obj[start+4]);
				}

				MapTile.Square s = new MapTile.Square
				{
					TileName = "Mesh",
					Shade = mapTileMaterials[materialIndex],
					CornerPoints = corners,
					Merge = merge,
					GMerge = gmerge,
					Edge = edge,
					MergeSlope = new Vector2(slopeX, slopeY),
					Triangles = triangles,
					Uvs = new Vector2[]{new Vector2(0,0),new Vector2(1,0),new Vector2(0,1), new Vector2(1,1)}
				};

				LoadTile(s, tag, false);
			} else {
				Vector3 pos = FromStringV3(obj[start+1]);
				Vector3 rot = FromStringV3(obj[start+2]);
				// The object is created with the prefab's rotation. The saved Euler rotation and
				// the parent are applied at the end.
				GameObject placed = Instantiate(mapTileObjs[objIndex],pos, mapTileObjs[objIndex].transform.rotation);
				// A missing line or "+" skips every component restore. Each component reads from
				// start+3, so a record is expected to carry data for one of them.
				if (obj.Length > start+3 && obj[start+3] != "+")
				{
					MoveTinGuard mt = placed.GetComponent<MoveTinGuard>();
					if (mt != null)
					{
						mt.StartIt ();
						mt.Fuel = (float)Convert.ToDouble(obj[start+3]);
						mt.Patrol = FromStringV3(obj[start+4]);
						mt.SetColor(obj[start+5]);
					}
					GroundPlant gp = placed.GetComponent<GroundPlant>();
					if (gp != null)
					{
						gp.finished = Convert.ToBoolean(obj[start+3]);
						gp.current = (float)Convert.ToDouble(obj[start+4]);
					}
					FairyHut fh = placed.GetComponent<FairyHut>();
					if (fh != null)
					{
						fh.HutID = obj[start+3];
						fh.HutName = obj[start+4];
						fh.TaskAssignment = obj[start+5];
					}
					FairyControl fct = placed.GetComponent<FairyControl>();
					if (fct != null)
					{
						fct.Load(obj, start+3);
					}
					FairyMove fm = placed.GetComponent<FairyMove>();
					if (fm != null)
					{
						fm.LoadIdentity (obj, start+3);
					}
					GrowHut gh = placed.GetComponent<GrowHut>();
					if (gh != null)
					{
						gh.current = (float)Convert.ToDouble(obj[start+3]);
					}
					CropGrow cg = placed.GetComponent<CropGrow>();
					if (cg != null)
					{
						cg.crnt = (float)Convert.ToDouble(obj[start+3]);
					} else {
						CropGrow[] cgc = placed.GetComponentsInChildren<CropGrow>();
						if (cgc.Length != 0)
						{
							string[] gs = obj[start+3].Split(":".ToCharArray());
							for (int i = 0; i < cgc.Length; i ++)
							{
								if (i < gs.Length && gs[i] != null && gs[i].Length > 0)
								{
									cgc[i].crnt = (float)Convert.ToDouble(gs[i]);
								}
							}
						} else { 
							BeeMove bm = placed.GetComponent<BeeMove>();
							if (bm != null)
							{
								string[] gs = obj[start+3].Split(":".ToCharArray());
								// Only the hive position is stored here; AssignBees later links
								// the bee to a hive within 0.1 units of it.
								bm.hiveSave = new Vector2((float)Convert.ToDouble(gs[0]), (float)Convert.ToDouble(gs[1]));
								bm.honey = (float)Convert.ToDouble(gs[2]);
								if (gs.Length > 3)
								{
									bm.moveRight = Convert.ToBoolean(gs[3]);
								}
							} else {
								harvestOnClick hc = placed.GetComponent<harvestOnClick>();
								if (hc != null)
								{
									if (obj[start+3].Contains(":"))
									{
										string[] gs = obj[start+3].Split(":".ToCharArray());
										if (gs.Length > 1)
										{
											hc.quantity = Convert.ToInt16(gs[0]);
											// A stored quantity of -100 is restored as 0.
											if (hc.quantity == -100)
											{
												hc.quantity = 0;
											}
											hc.grow = (float)Convert.ToDouble(gs[1]);
										}
									}
								} else {
									beeHive bh = placed.GetComponent<beeHive>();
									if (bh != null)
									{
										string[] gs = obj[start+3].Split(":".ToCharArray());
										bh.honey = (float)Convert.ToDouble(gs[0]);
										bh.Population = Convert.ToInt16(gs[1]);
									}
								}
							}
						}
					}
				}
				if (parent == "Buildings")
				{
					chestStore ch = placed.GetComponent<chestStore>();
					if (ch != null)
					{
						string[] itms = obj[start+3].Split(":".ToCharArray());
						for (int i = 0; i < itms.Length; i ++)
						{
							if (itms[i] != null && itms[i].Contains(",")) {
								// LastIndexOf keeps commas inside item names, so "Red,Apple,4"
								// gives the name "Red,Apple" and quantity 4. The entry index is
								// used as the slot index.
								int comma = itms[i].LastIndexOf(',');
								string itemName = itms[i].Substring(0, comma);
								int quantity = Convert.ToInt16(itms[i].Substring(comma+1));
								ch.itms[i] = itemName;
								ch.qty[i] = quantity;
							}
						}
						ch.LoadChest();
					}
					if (obj.Length > start+4)
					{
						if (obj[start+4].Contains("#"))
						{
							string[] usableData = obj[start+4].Split("#".ToCharArray());
							if (usableData.Length > 1)
							{
								UsableItem ut = placed.GetComponent<UsableItem>();
								if (ut != null)
								{
									ut.mode = usableData[0];
									ut.fuel = Convert.ToInt32(usableData[1]);
									if (usableData.Length > 2)
									{
										if (usableData[2].Contains(","))
										{
											// Queue entries are "name:qt" separated by commas. The
											// trailing empty piece is skipped, and entries are
											// appended to the existing q_name list.
											string[] names = usableData[2].Split(","[0]);
											for (int i = 0; i < names.Length; i ++)
											{
												if (names[i] != null)
												{
													if (names[i].Contains(":"))
													{
														string[] entry = names[i].Split(":"[0]);
														UsableItem.qUp queued = new UsableItem.qUp();
														queued.name = entry[0];
														queued.qt = Convert.ToInt16(entry[1]);
														ut.q_name.Add (queued);
													}
												}
											}
										}
									}
									ut.LoadIn();
								} else {
									ut = placed.GetComponentInChildren<UsableItem>();
									if (ut != null)
									{
										ut.mode = usableData[0];
										ut.fuel = Convert.ToInt32(usableData[1]);
										if (usableData.Length > 2)
										{
											if (usableData[2].Contains(","))
											{
												string[] names = usableData[2].Split(","[0]);
												for (int i = 0; i < names.Length; i ++)
												{
													if (names[i] != null)
													{
														if (names[i].Contains(":"))
														{
															string[] entry = names[i].Split(":"[0]);
															UsableItem.qUp queued = new UsableItem.qUp();
															queued.name = entry[0];
															queued.qt = Convert.ToInt16(entry[1]);
															ut.q_name.Add (queued);
														}
													}
												}
											}
										}
										ut.LoadIn();
									}
								}
							}
						} else {
							ProductionBuilding cb = placed.GetComponent<ProductionBuilding>();
							if (cb != null)
							{
								if (obj[start+4].Contains(":"))
								{
									// The production line must split into at least four parts.
									string[] brewData = obj[start+4].Split(":"[0]);
									cb.first = brewData[0];
									cb.curTime = (float)Convert.ToDouble(brewData[1]);
									cb.curHarvest = Convert.ToInt16(brewData[2]);
									cb.maxHarvest = Convert.ToInt16(brewData[3]);
								}
							}
						}
					}
				}
				placed.transform.rotation = Quaternion.Euler(rot.x, rot.y, rot.z);
				// Found by name, so an object named "MTiles", "Folliage" or "Buildings" must exist
				// in the scene.
				placed.transform.parent = GameObject.Find(parent).transform;
			}
		}
	}

	/// <summary>
	/// Links each bee to the first hive within 0.1 units of its saved hive position whose
	/// Population is below 9. Vector2.Distance drops z, so only x and y are compared. A bee with no
	/// match keeps its current hive.
	/// </summary>
	public void AssignBees()
	{
		beeHive[] bh = FindObjectsOfType(typeof(beeHive)) as beeHive[];
		if (bh != null && bh.Length != 0)
		{
			BeeMove[] bm = FindObjectsOfType(typeof(BeeMove)) as BeeMove[];
			if (bm != null && bm.Length != 0)
			{
				for (int i = 0; i < bm.Length; i ++)
				{
					for (int j = 0; j < bh.Length; j ++)
					{
						if (Vector2.Distance(bm[i].hiveSave, bh[j].transform.position) < .1f && bh[j].Population < 9)
						{
							bm[i].bhv = bh[j];
							bm[i].orign = bh[j].transform.position;
							break;
						}
					}
				}
			}
		}
	}

	public TestGen.StarInfo GetSelectedStar()
	{
		return (selectedStar);
	}

	/// <summary>
	/// Parses stars.falData: '!' (selected) or '*' headers followed by a position line, then '@' or
	/// '^' (chosen) planets, each followed by type, atmosphere, day, mass, resources and temple
	/// lines. A star is added when the next header arrives and again at the end. The file must
	/// exist.
	/// </summary>
	public List<TestGen.StarInfo> LoadStars()
	{
		List<TestGen.StarInfo> stars = new List<TestGen.StarInfo> ();
		string[] info = System.IO.File.ReadAllLines (folderName+"stars.falData");
		TestGen.StarInfo star = new TestGen.StarInfo ();
		star.planets = new List<GenPlanet.planet> ();
		int counter = 0;
		GenPlanet.planet pln = new GenPlanet.planet ();
		if (info.Length != 0)
		{
			for (int i = 0; i < info.Length; i ++)
			{
				if (info[i].Length > 0)
				{
					if (info [i] [0] == '!')
					{
						// The name check keeps the initial placeholder star out of the list.
						if (star.starName != null)
						{
							stars.Add (star);
						}
						star = new TestGen.StarInfo ();
						star.planets = new List<GenPlanet.planet> ();
						star.starName = info [i].Substring (1);
						star.position = FromStringV3 (info [i + 1]);
						selectedStar = star;
						PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
						if (ps != null)
						{
							ps.ChosenStar = star;
						}
					}
					if (info [i] [0] == '*')
					{
						if (star.starName != null) {
							stars.Add (star);
						}
						star = new TestGen.StarInfo ();
						star.planets = new List<GenPlanet.planet> ();
						star.starName = info [i].Substring (1);
						star.position = FromStringV3 (info [i + 1]);
					}
					if (info [i] [0] == '@')
					{
						//Planet stuff
						pln = new GenPlanet.planet ();
						pln.name = info [i].Substring (1);
						pln.type = info [i + 1];
						pln.atmosphere = info [i + 2];
						pln.day = info [i + 3];
						pln.mass = info [i + 4];
						pln.resources = info [i + 5];
						pln.temple = Convert.ToInt16 (info [i + 6]);
						star.planets.Add (pln);
					}
					if (info[i][0] == '^')
					{
						GenPlanet.planet pli = new GenPlanet.planet ();
						pli.name = info [i].Substring (1);
						pli.type = info [i + 1];
						pli.atmosphere = info [i + 2];
						pli.day = info [i + 3];
						pli.mass = info [i + 4];
						pli.resources = info [i + 5];
						pli.temple = Convert.ToInt16 (info [i + 6]);
						star.planets.Add (pli);

						PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
						if (ps != null)
						{
							// Types map as Earth Like to grass, Water World to ww, Gas Giant to
							// gg, Savanna to savanna and Rocky to desert. Any other type leaves
							// planetType unchanged.
							if (pli.type == "Earth Like")
							{
								ps.planetType = "grass";
							}
							if (pli.type == "Water World")
							{
								ps.planetType = "ww";
							}
							if (pli.type == "Gas Giant")
							{
								ps.planetType = "gg";
							}
							if (pli.type == "Savanna")
							{
								ps.planetType = "savanna";
							}
							if (pli.type == "Rocky")
							{
								ps.planetType = "desert";
							}
							ps.ChosenPlanet = pli;
						}
					}
					counter++;
				}
			}
		}
		if (star.starName != null) stars.Add (star);
		return stars;
	}


	/// <summary>
	/// Writes the format LoadStars reads. The star named sltcOver, or otherwise the star at index
	/// selectedOne, gets '!' and its chosen planet gets '^'. Other stars get '*' with '@' planets,
	/// and each star ends with a blank line. For example, sltcOver "Sol" over [Vega, Sol] gives
	/// "*Vega" and then "!Sol".
	/// </summary>
	public string saveStars(List<TestGen.StarInfo> stars, int selectedOne, string sltcOver="empty")
	{
		string form = "";
		for (int i = 0; i < stars.Count; i ++)
		{
			if (sltcOver != "empty" && sltcOver == stars[i].starName)
			{
				form += "!" + stars[i].starName;
				form += "\r\n" + ConvertV3(stars[i].position);
				form += "\r\n";

				PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
				foreach (var items in stars[i].planets)
				{
					if (ps != null)
					{
						// The chosen planet is matched by name alone.
						if (ps.ChosenPlanet.name == items.name)
						{
							form += "^" + items.name;
						} else {
							form += "@" + items.name;
						}
					} else {
						form += "@" + items.name;
					}

					form += "\r\n" + items.type;
					form += "\r\n" + items.atmosphere;
					form += "\r\n" + items.day;
					form += "\r\n" + items.mass;
					form += "\r\n" + items.resources;
					form += "\r\n" + items.temple.ToString();
					form += "\r\n";
				}
			} else {
				if (i == selectedOne)
				{
					form += "!" + stars[i].starName;
					form += "\r\n" + ConvertV3(stars[i].position);
					form += "\r\n";

					PlanetSelect ps = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
					foreach (var items in stars[i].planets)
					{
						if (ps != null)
						{
							if (ps.ChosenPlanet.name == items.name)
							{
								form += "^" + items.name;
							} else {
								form += "@" + items.name;
							}
						} else {
							form += "@" + items.name;
						}
						form += "\r\n" + items.type;
						form += "\r\n" + items.atmosphere;
						form += "\r\n" + items.day;
						form += "\r\n" + items.mass;
						form += "\r\n" + items.resources;
						form += "\r\n" + items.temple.ToString();
						form += "\r\n";
					}
				} else {
					form += "*" + stars[i].starName;
					form += "\r\n" + ConvertV3(stars[i].position);
					form += "\r\n";
					foreach (var items in stars[i].planets)
					{
						form += "@" + items.name;
						form += "\r\n" + items.type;
						form += "\r\n" + items.atmosphere;
						form += "\r\n" + items.day;
						form += "\r\n" + items.mass;
						form += "\r\n" + items.resources;
						form += "\r\n" + items.temple.ToString();
						form += "\r\n";
					}
				}
			}
			form += "\r\n";
		}
		return form;
	}


	/// <summary>
	/// loadStarted is set before StartLoad runs, so the load is never repeated even if it fails.
	/// </summary>
	void Update()
	{
		if (!loadStarted == true)
		{
			if (tmk.CheckStatus())
			{
				loadStarted = true;
				StartLoad();
				tmk.Stop();
			}
		}
	}
}
