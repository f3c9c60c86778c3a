/*
 * A fairy hut that keeps up to three FairyUnit records and sends them out to work. Every 3 s, once
 * timeOfDay.Time is above 4 and incr is positive, it spawns the first fairy still inside as a
 * FairyMove object under "Buildings" and marks it as out. That fairy is also given the hut's
 * assignment as a level-1 skill if it lacks it. On the same tick a new fairy is recruited while
 * there are fewer than three. Clicking the hut opens a task menu whose SetFairyTask buttons point
 * back at this hut. The file also defines the serializable records for fairies, skills, statuses,
 * tasks and items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class FairyHut:MonoBehaviour
{
    void Start()
    {
        // An ID is only generated when none is set, so a hut given an ID from a save keeps it.
        if(HutID=="")
        {
            HutID = "Hut_" + Time.fixedTime.ToString(CultureInfo.InvariantCulture) + UnityEngine.Random.Range(0.1f, 1f).ToString(CultureInfo.InvariantCulture);
        }

        tmd = FindObjectOfType<timeOfDay>();
        tmk.Start(3);
    }
    public GameObject Fairy;
    public GameObject menu;
    public string HutID="";
    public string HutName;

    public string TaskAssignment = "none";

    public List<FairyUnit> Fairies;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    timeOfDay tmd;
    void OnMouseDown()
    {
        new XObject().CloseXobj();
        // The menu is placed 2.33 units along z from the camera's position.
        GameObject taskMenu = Instantiate(menu, GameObject.Find("Camera").transform.position + new Vector3(0,0,2.33f), menu.transform.rotation);
        foreach (SetFairyTask button in taskMenu.GetComponentsInChildren<SetFairyTask>())
        {
            button.hut = this;
        }
        
    }
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (Fairies != null)
            {
                if (Fairies.Count > 0 && tmd.Time > 4 && tmd.incr>0)
                {
                    // The break releases only one fairy per tick, so three fairies leave at 3 s
                    // intervals.
                    for (int i = 0; i < Fairies.Count; i++)
                    {
                        if (Fairies[i].InHut)
                        {
                            GameObject fairy = Instantiate(Fairy, transform.position + new Vector3(0, -1, -0.1f), Fairy.transform.rotation);
                            Fairies[i].InHut = false;
                            Fairies[i].hutId = HutID;
                            if(Fairies[i].HasSkill(TaskAssignment)<0 && TaskAssignment!="none")
                            {
                                Fairies[i].Skills.Add(new FairySkill() { SkillName = TaskAssignment, SkillLevel = 1 });
                            }
                            fairy.transform.parent = GameObject.Find("Buildings").transform;
                            fairy.GetComponent<FairyMove>().FairyIdentity = Fairies[i];
                            break;
                        }
                    }
                }
                // At most one recruit is added per tick, so an empty hut reaches three fairies
                // after three ticks. The tick that finds Fairies null only creates the list.
                if (Fairies.Count < 3)
                {
                    List <FairySkill> skills=new List<FairySkill>() { new FairySkill() { SkillName = TaskAssignment, SkillLevel = 1 } };
                    // With no assignment ("none") a new fairy starts with no skills.
                    if (TaskAssignment == "none")
                    {
                        skills = new List<FairySkill>();
                        
                    }
                    Fairies.Add(new FairyUnit() { Status = "Move", ShowName = "noname", InHut = true, id = Time.fixedTime.ToString(CultureInfo.InvariantCulture) + UnityEngine.Random.Range(0.1f, 1f).ToString(CultureInfo.InvariantCulture), Skills = skills });
                }
            }
            else
            {
                    Fairies = new List<FairyUnit>();
            }
            tmk.Start(3);
        }
    }    
}

[System.Serializable]
public class FairyUnit
{
    public string id="";
    public string hutId="";
    public string ShowName="";
    public string Status="";
    public bool InHut = true;
    public int Experience;
    public bool Friend;
    public List<FairySkill> Skills;
    public List<FairyStatus> Statuses;
    public List<FairyItem> Items;

    /// <summary>
    /// Returns the level of the first skill with that exact name, or -1 if it is missing or Skills
    /// is null. A level of 0 still counts as known in GetTask.
    /// </summary>
    public int HasSkill(string skill)
    {
        if(Skills != null)
        {
            foreach (FairySkill known in Skills)
            {
                if (known.SkillName == skill)
                {
                    return known.SkillLevel;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Raises only the first skill with the matching name by one, and returns false when there is
    /// none.
    /// </summary>
    public bool LevelSkill(string skill)
    {
        if (Skills != null)
        {
            for (int i = 0; i < Skills.Count; i++)
            {
                if (Skills[i].SkillName == skill)
                {
                    Skills[i].SkillLevel += 1;
                    return true;
                }
            }
        }
        return false;
    }


    public string GetStatus(string stat)
    {
        return "empty";
    }

    public void SetStatus(string stat)
    {
        for (int i = 0; i < Statuses.Count; i++)
        {
            if (Statuses[i].StatusName == stat)
            {
            }
        }
    }

    public List<string> AbleTasks()
    {
        // Lists skill names in stored order, duplicates included.
        return Skills.Select(item => item.SkillName).ToList();
    }
}

[System.Serializable]
public class FairySkill
{
    public string SkillName="";
    public int SkillLevel;
}

[System.Serializable]
public class FairyStatus
{
    public string StatusName="";
    public int StatusLevel;
}

[System.Serializable]
public class FairyTask
{
    public string TaskID="";
    public string TaskName="";
    public string TaskType="";
    public string AssignedFairyID="";
    /// <summary>
    /// For Harvest tasks this indexes FairyControl.Crops; for Plant tasks it is the position in the
    /// scanned UsableItem array.
    /// </summary>
    public int TaskReference;
    public int TaskPosition;
    public bool Complete;
    public Vector3 TaskLocation;
}

[System.Serializable]
public class FairyItem
{
    public int Quantity;
    public string ItemName="";
}
