/*
 * Builds and hands out work for fairies. UpdateCrops scans the scene and turns each ripe
 * harvestable crop placed under "Buildings" into a Harvest task, and each "sign" item that is not
 * near a crop into a Plant task. GetTask hands a fairy a task that matches its skill and its hut's
 * assignment and lies within 14 units of that hut. While a FairyHut exists, Update reruns the scan
 * with a cleared list once per day, when timeOfDay.Time rises above 4; when there is no hut it
 * checks again every 8 s. CreateSave and Load store the task list as comma-separated lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class FairyControl : MonoBehaviour {
    public CropGrow[] Crops;
    public List<UsableItem> Signs;

    public List<FairyTask> tasks;

    public float cropTer = 24;
    public float signTer = 16;

    public List<string> HarvestableCrops;

    bool dailyCheck = false;

    public bool Enabled;

    timeOfDay tmd;

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // Use this for initialization
    void Start () {
	    if(FindObjectOfType<FairyHut>()!=null)
        {
            Enabled = true;
        }
        else
        {
            Enabled = false;
        }
        tmd = FindObjectOfType<timeOfDay>();
        tmk.Start(3);
	}
    /// <summary>
    /// Parsing uses the invariant culture, so "1.5,2,-3" gives (1.5, 2, -3) under any locale; any
    /// field count other than three gives the zero vector.
    /// </summary>
    public Vector3 FromStringV3(string v)
    {
        string[] parts = v.Split(',');
        float px = 0; float py = 0; float pz = 0;
        if (parts.Length == 3)
        {
            px = (float)Convert.ToDouble(parts[0], CultureInfo.InvariantCulture);
            py = (float)Convert.ToDouble(parts[1], CultureInfo.InvariantCulture);
            pz = (float)Convert.ToDouble(parts[2], CultureInfo.InvariantCulture);
        }
        return new Vector3(px, py, pz);
    }
    public string ConvertV3(Vector3 v)
    {
        // The "r" round-trip format writes each float so that FromStringV3 reads back the exact
        // same value.
        return v.x.ToString("r", CultureInfo.InvariantCulture) + "," + v.y.ToString("r", CultureInfo.InvariantCulture) + "," + v.z.ToString("r", CultureInfo.InvariantCulture);
    }
    public void Load(string[] data, int pos)
    {
        tasks = new List<FairyTask>();
        Destroy(GameObject.Find("FairyControl"));
        // data[pos] holds the task count and the next taskCount lines hold one task each. Blank
        // lines are skipped but still use up one slot of the count.
        int taskCount = Convert.ToInt32(data[pos]);
        for (int j = 0; j < taskCount; j++)
        {
            if (data[pos + 1 + j].Length > 0)
            {
                string[] fields = data[pos + 1 + j].Split(',');
                // Each line has ten fields: seven task fields, then the location's x, y and z,
                // which are joined back together for FromStringV3.
                tasks.Add(new FairyTask() { TaskID = fields[0], TaskName = fields[1], TaskType = fields[2], AssignedFairyID = fields[3], TaskReference = Convert.ToInt32(fields[4]), TaskPosition = Convert.ToInt32(fields[5]), Complete = Convert.ToBoolean(fields[6]), TaskLocation = FromStringV3(fields[7] + "," + fields[8] + "," + fields[9]) });
            }
        }
    }
    /// <summary>
    /// Produces the count, then one CRLF-prefixed line per task, then a final CRLF. For example,
    /// one claimed task gives "1\r\nid,name,type,fairy,ref,pos,False,x,y,z\r\n". Tasks whose
    /// AssignedFairyID is empty are left out, and GetTask only ever assigns Plant tasks.
    /// </summary>
    public string CreateSave()
    {
        int len = 0;
        string txt = "";
        if(tasks != null)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].AssignedFairyID != "")
                {
                    len++;
                    txt += "\r\n";
                    txt += tasks[i].TaskID + ",";
                    txt += tasks[i].TaskName + ",";
                    txt += tasks[i].TaskType + ",";
                    txt += tasks[i].AssignedFairyID + ",";
                    txt += tasks[i].TaskReference.ToString() + ",";
                    txt += tasks[i].TaskPosition.ToString() + ",";
                    txt += tasks[i].Complete.ToString() + ",";
                    txt += ConvertV3(tasks[i].TaskLocation);
                }
            }
        }
        return len.ToString() + txt + "\r\n";
    }
    public void UpdateCrops(bool clear = false)
    {
        int cropIndex = 0;
        CropGrow[] allCrops = FindObjectsOfType<CropGrow>();
        // Crops is sized for every crop but filled only from the front, so trailing entries stay
        // null. Harvest tasks store their slot in it as TaskReference.
        Crops = new CropGrow[allCrops.Length];
        Signs = new List<UsableItem>();
        if (tasks == null || clear)
        {
            tasks = new List<FairyTask>();
        }
        for (int i = 0; i < allCrops.Length; i++)
        {
            if (allCrops[i].crnt >= allCrops[i].max)
            {
                if (allCrops[i].transform.parent.gameObject.name == "Buildings" || allCrops[i].transform.parent.parent.gameObject.name == "Buildings")
                {
                    if (HarvestableCrops.Contains(allCrops[i].CropName))
                    {
                        Crops[cropIndex] = allCrops[i];
                        // "package" is stripped so the task name can be compared with skill names
                        // and hut assignments.
                        tasks.Add(new FairyTask() { TaskID = "", TaskName = allCrops[i].CropName.Replace("package", ""), TaskType = "Harvest", TaskLocation = allCrops[i].transform.position, TaskReference = cropIndex });
                        cropIndex++;
                    }
                }
            }
        }
        UsableItem[] usables = FindObjectsOfType<UsableItem>();
        for (int i = 0; i < usables.Length; i++)
        {
            if (usables[i].objName == "sign")
            {
                bool add = true;
                // A sign within 3 units of any crop, ripe or not, counts as already planted and
                // gets no task.
                foreach (CropGrow crop in allCrops)
                {
                    if (Vector3.Distance(usables[i].transform.position, crop.transform.position) < 3)
                    {
                        add = false;
                        break;
                    }
                }
                if (add)
                {
                    Signs.Add(usables[i]);
                    // TaskReference here is the index into the usables array, not into Signs.
                    tasks.Add(new FairyTask() { TaskID = "", TaskName = usables[i].mode, TaskType = "Plant", TaskLocation = usables[i].transform.position, TaskReference = i });
                }
            }
        }
    }
    /// <summary>
    /// Makes tasks.Count random draws with replacement, so a matching task can be missed and null
    /// returned. The fairy must know the skill at any level of 0 or more, and the hut's
    /// TaskAssignment must equal the task name, with "package" ignored on both sides.
    /// </summary>
    public FairyTask GetTask(Vector3 fPos, FairyUnit fairy, FairyHut fHut)
    {
        if (tasks != null)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                int j = UnityEngine.Random.Range(0, tasks.Count);
                //fairy has skill, check for ability to do
                if (j < tasks.Count)
                {
                    if (fairy.HasSkill(tasks[j].TaskName.Replace("package","")) > -1 && fHut.TaskAssignment.Replace("package","") == tasks[j].TaskName.Replace("package", ""))
                    {
                        //task assigned
                        if (tasks[j].TaskType == "Plant")
                        {
                            //plant task
                            if (Vector3.Distance(tasks[j].TaskLocation, fHut.transform.position) < 14)
                            {
                                //within terriotory
                                if (tasks[j].AssignedFairyID == fairy.id)
                                {
                                    //fairy assigned
                                    tasks[j].AssignedFairyID = fairy.id;
                                    // A Plant task is claimed by setting AssignedFairyID, so later
                                    // calls return it only to the same fairy.
                                    return tasks[j];
                                }
                                else if (tasks[j].AssignedFairyID == "")
                                {
                                    //assign to fairy
                                    tasks[j].AssignedFairyID = fairy.id;
                                    return tasks[j];
                                }
                            }
                        }
                        else
                        {
                            // Harvest tasks are never claimed, so several fairies can be handed
                            // the same crop. The bounds and null checks keep a stale reference
                            // from indexing outside or into an empty slot of Crops.
                            if (tasks[j].TaskReference < Crops.Length && Crops[tasks[j].TaskReference] != null)
                            {
                                if (Vector3.Distance(Crops[tasks[j].TaskReference].transform.position, fHut.transform.position) < 14)
                                {
                                    //within territory
                                    return tasks[j];
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

	void Update () {
		if(Enabled)
        {
            if (tmd != null)
            {
                // dailyCheck latches once the scan has run and is cleared only while Time is 4 or
                // below, giving one rescan per morning.
                if (tmd.Time > 4)
                {
                    if (!dailyCheck)
                    {
                        //morning stuff
                        UpdateCrops(true);
                        dailyCheck = true;
                    }
                }
                else
                {
                    if (dailyCheck)
                    {
                        //change day boolean back
                        dailyCheck = false;
                    }
                }
            }
            else
            {
                // Keeps trying to find a timeOfDay object each frame until one exists.
                tmd= FindObjectOfType<timeOfDay>();
            }
        }
        else
        {
            if (tmk.CheckStatus())
            {
                // With no hut enabled, a hut is looked for first after 3 s and then every 8 s.
                if (FindObjectOfType<FairyHut>() != null)
                {
                    Enabled = true;
                }
                else
                {
                    Enabled = false;
                }
                tmk.Start(8f);
            }
        }
	}
}
