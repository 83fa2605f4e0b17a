/*
 * Storage model that keeps the inherited Capacity behaviour, with no research scaling here.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;

namespace Assets.Scripts.DataModel
{
    public class Storage3Model : AbstractStorageModel
    {
        public Storage3Model(int level, int capacity) : base(level, capacity) { }
        public Storage3Model() : base(0, 0) { }
    }
}
