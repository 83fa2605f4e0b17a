/*
 * Same scaling as the first storage model but keyed to Common4 research: assigned capacity is
 * multiplied by that bonus over 100 and truncated.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

namespace Assets.Scripts.DataModel
{
    public class Storage2Model : AbstractStorageModel
    {
        public Storage2Model(int level, int capacity) : base(level, capacity) { }

        public Storage2Model() : base(0, 0) { }
        public override int Capacity
        {
            get
            {
                return _Capacity;
            }

            set
            {
                // The research level is read only at assignment, so later research changes apply
                // once Capacity is set again.
                var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common4, UniverseSystemInfo.researchsLevels[ResearchType.Common4]);
                float researchBonus = upgradeLayout.bonus;
                _Capacity = (int)(value * researchBonus / 100f);
            }
        }
    }
}
