/*
 * Counterpart of the first map producer for the second resource, with production tied to Common7
 * research and capacity to Common4; Produce writes into R2InMap and scales output by the captured
 * planet count.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class Resource2MapModel : AbstractResourceBaseModel
{   

    public Resource2MapModel(int level, int productionPerHour, int capacity) : base(level, productionPerHour, capacity) { }

    public Resource2MapModel() : base(0,0,0) { }

    public override float ProductionPerHour
    {
        get
        {
            return _ProductionPerHour;
        }
        // The bonus is applied once, at assignment, and the result is truncated to a whole number
        // before being kept as a float.
        set
        {
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common7, UniverseSystemInfo.researchsLevels[ResearchType.Common7]);
            float researchBonus = upgradeLayout.bonus;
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
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common4, UniverseSystemInfo.researchsLevels[ResearchType.Common4]);
            float researchBonus = upgradeLayout.bonus;
            _Capacity = (int)(value * researchBonus / 100f);
        }
    }

    public override void Produce(float step)
    {
        // When R2InMap is already at or above Capacity the amount is left untouched rather than
        // clamped down.
        if (EntityManager.GetInstance().R2InMap < Capacity)
        {
            EntityManager.GetInstance().R2InMap = Mathf.Clamp(EntityManager.GetInstance().R2InMap + (ProductionPerHour * UniverseSystemInfo.CapturedPlanetAmount / 3600f) * step, 0, Capacity);
        }
    }
}
