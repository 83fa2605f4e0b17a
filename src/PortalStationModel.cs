/*
 * Stores a portal station's level, capacity and recharge, and names Capacity as the property that
 * changes with upgrades.
 */
using UnityEngine; 

public class PortalStationModel : AbstractBuilding
{
    public PortalStationModel()
    {
     
        Level = 0;
        Capacity = 0;
        Recharge = 0;
    }

    public PortalStationModel(int level, int capacity, int wave)
    {
        Level = level;
        Capacity = capacity;
        // The wave argument is stored as Recharge.
        Recharge = wave;
    }

    public int Capacity { get; set; }

    public int Recharge { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new[] {"Capacity"}; }
    }
}
