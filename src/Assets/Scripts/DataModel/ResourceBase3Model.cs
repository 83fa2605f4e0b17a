/*
 * Accumulates the third resource in the mine at a per-second share of ProductionPerHour, stopping
 * at Capacity; the amount and limit sit on the shared EntityManager instance.
 */
using UnityEngine;
namespace Assets.Scripts.DataModel
{
    public class ResourceBase3Model : AbstractResourceBaseModel
    {
        public ResourceBase3Model(int level, int productionPerHour, int capacity) : base(level, productionPerHour, capacity) { }

        public ResourceBase3Model() : base(0, 0, 0) { }


        public override void Produce(float step)
        {
            if (EntityManager.GetInstance().R3InMine < Capacity)
            {
                // Example: 3600 per hour with step 2 adds 2.
                EntityManager.GetInstance().R3InMine = Mathf.Clamp(EntityManager.GetInstance().R3InMine + (ProductionPerHour / 3600f) * step, 0, Capacity);
            }
        }
    }
}
