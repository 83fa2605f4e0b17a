/*
 * Storage model whose Capacity setter scales the assigned value by the Common3 research bonus,
 * read as a percentage, so the stored limit already includes research.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
namespace Assets.Scripts.DataModel
{
    public class Storage1Model : AbstractStorageModel
    {
        public Storage1Model(int level, int capacity) : base(level, capacity) { }

        public Storage1Model() : base(0, 0) { }

        public override int Capacity
        {
            get
            {
                return _Capacity;
            }

            set
            {
                var upgradeLayout = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common3, UniverseSystemInfo.researchsLevels[ResearchType.Common3]);
                float researchBonus = upgradeLayout.bonus;
                // Example: value 1000 with bonus 150 stores 1500; the int cast drops any fraction.
                _Capacity = (int)(value * researchBonus / 100f);
            }
        }
    }
}
