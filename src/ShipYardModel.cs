/*
 * Keeps the shipyard's level and capacity; ConditionsChecker.Check_AvaliableShip subtracts the
 * queued amount from Capacity to get free space.
 */
using UnityEngine;

class ShipYardModel : AbstractBuilding
{
    /// <summary>
    /// The parameterless constructor passes level 0 to the base and leaves Capacity at 0.
    /// </summary>
    public ShipYardModel():base(0)
    {
    }

    public ShipYardModel(int level, int capacity)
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
