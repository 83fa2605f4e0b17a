/*
 * Mine producer of the first resource: the assigned rate and capacity are scaled by the Common1
 * and Common3 research bonuses, and Produce adds the per-second rate times step to R1InMine, never
 * past Capacity.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class ResourceBase1Model : AbstractResourceBaseModel
{
    public ResourceBase1Model(int level, int productionPerHour, int capacity) : base(level, productionPerHour, capacity) { }

    public ResourceBase1Model() : base(0,0,0) { }

    public override float ProductionPerHour
    {
        get
        {
            return _ProductionPerHour;
        }

        set
        {
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common1, UniverseSystemInfo.researchsLevels[ResearchType.Common1]);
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
            // Uses the same research entry as the first storage model's capacity, so both limits
            // are scaled by the same bonus.
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common3, UniverseSystemInfo.researchsLevels[ResearchType.Common3]);
            float researchBonus = upgradeLayout.bonus;
            _Capacity = (int)(value * researchBonus / 100f);
        }
    }

    public override void Produce(float step)
    {
        if (EntityManager.GetInstance().R1InMine < Capacity)
        {
            // Example: 7200 per hour with step 0.5 adds 1; Clamp also keeps the amount from going
            // below zero.
            EntityManager.GetInstance().R1InMine = Mathf.Clamp(EntityManager.GetInstance().R1InMine + (ProductionPerHour / 3600f) * step, 0, Capacity);
        }
    }
}
