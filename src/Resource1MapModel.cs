/*
 * Map-side producer of the first resource: its hourly rate and its Capacity are each scaled by a
 * research bonus when assigned, and Produce adds output for every captured planet into
 * EntityManager's R1InMap, capped at Capacity.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class Resource1MapModel : AbstractResourceBaseModel
{
    public Resource1MapModel(int level, int productionPerHour, int capacity) : base(level, productionPerHour, capacity) { }

    public Resource1MapModel() : base(0,0,0) { }

    public override float ProductionPerHour
    {
        get
        {
            return _ProductionPerHour;
        }

        set
        {
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common6, UniverseSystemInfo.researchsLevels[ResearchType.Common6]);
            float researchBonus = upgradeLayout.bonus;
            // Example: 200 per hour with bonus 125 stores 250; a bonus of 100 leaves the value
            // unchanged.
            _ProductionPerHour = (int)(value * researchBonus / 100f);
        }
    }

    public override float Capacity
    {
        get
        {
            return _Capacity;
        }

        set
        {
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common3, UniverseSystemInfo.researchsLevels[ResearchType.Common3]);
            float researchBonus = upgradeLayout.bonus;
            _Capacity = (int)(value * researchBonus / 100f);
        }
    }

    public override void Produce(float step)
    {
        if (EntityManager.GetInstance().R1InMap < Capacity)
        {
            // Per-second rate times planets: 360 per hour, 2 planets and step 10 add 2; with no
            // captured planets nothing accumulates.
            EntityManager.GetInstance().R1InMap = Mathf.Clamp(EntityManager.GetInstance().R1InMap + (ProductionPerHour * UniverseSystemInfo.CapturedPlanetAmount / 3600f) * step, 0, Capacity);
        }
    }
}
