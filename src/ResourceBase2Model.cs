/*
 * Mine producer of the second resource, mirroring the first: Common2 research scales the hourly
 * rate, Common4 research scales Capacity, and Produce fills R2InMine in proportion to the elapsed
 * step.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class ResourceBase2Model : AbstractResourceBaseModel
{
    public ResourceBase2Model(int level, int productionPerHour, int capacity) : base(level, productionPerHour, capacity) { }

    public ResourceBase2Model() : base(0,0,0) { }

    public override float ProductionPerHour
    {
        get
        {
            return _ProductionPerHour;
        }

        set
        {
            var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common2, UniverseSystemInfo.researchsLevels[ResearchType.Common2]);
            float researchBonus = upgradeLayout.bonus;
            // Example: 150 per hour with bonus 110 gives 165; 155 would give 170.5, truncated to
            // 170.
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
        // Runs only while below Capacity, so an amount already above a lowered Capacity is kept,
        // not reduced.
        if (EntityManager.GetInstance().R2InMine < Capacity)
        {
            EntityManager.GetInstance().R2InMine = Mathf.Clamp(EntityManager.GetInstance().R2InMine + (ProductionPerHour / 3600f) * step, 0, Capacity);
        }
    }
}
