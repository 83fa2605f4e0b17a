/*
 * Holds a warfare center's level and capacity, both 0 by default, with no upgrading properties.
 */
using UnityEngine;

class WarfareCenterModel : AbstractBuilding
{
    public WarfareCenterModel()
    {
        Level = 0;
        Capacity = 0;
    }
    /// <summary>
    /// Sets level and capacity directly from the arguments without checking them.
    /// </summary>
    public WarfareCenterModel(int level, int capacity)
    {
        
        Level = level;
        Capacity = capacity;
    }


    public int Capacity { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }
}
