/*
 * Holds the main ship's level, slot and Capacity, and lists by level the names of what a level
 * unlocks. ConditionsChecker.CheckAllConditions reads Capacity from the next level's blueprint as
 * the player level needed to upgrade the main ship.
 */
using System.Collections.Generic;
using UnityEngine;
public class MainShipModel : AbstractBuilding
{

    public MainShipModel(int level, byte slot)
    {
        Level = level;
        // Capacity starts at 10000 whether or not the game runs in the editor.
        Capacity = Application.isEditor ? 10000 : 10000;
        Slot = slot;
    }
    public MainShipModel():this(0,0)
    {
    }
    public byte Slot { get; set; }

    public float Capacity { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }

    public List<string> GetUnlock(int level)
    {
        // A new list is built on each call, so callers may change it freely.
        List<string> l = new List<string>();
        // Levels outside 2 to 10 and level 8 give an empty list; "emptySlot" is added at levels 3,
        // 5, 6, 7, 9 and 10.
        switch (level)
        {
            case 2:
                l.Add("Storage");
                l.Add("Storage2");
                l.Add("ResearchLab");
                break;
            case 3:
                l.Add("emptySlot");
                l.Add("DefenceHangar");
                break;
            case 4:
                l.Add("Shield");
                break;
            case 5:
                l.Add("emptySlot");
                break;
            case 6:
                l.Add("emptySlot");
                break;
            case 7:
                l.Add("emptySlot");
                break;
            case 8:
                break;
            case 9:
                l.Add("emptySlot");
                break;
            case 10:
                l.Add("emptySlot");
                break;
        }

        return l;
    }
}
