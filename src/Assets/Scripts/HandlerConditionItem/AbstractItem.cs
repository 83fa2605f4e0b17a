/*
 * Abstract base that stores an optional ItemBranchInfo parent for subclasses and exposes an icon
 * flag, false unless overridden.
 */
using UnityEngine;

namespace Assets.Scripts.HandlerConditionItem
{
    public abstract class AbstractItem
    {
        protected ItemBranchInfo parent;

        /// <summary>
        /// Leaves parent null.
        /// </summary>
        public AbstractItem()
        {
            
        }

        protected AbstractItem(ItemBranchInfo Parent)
        {
            parent = Parent;
        }

        public virtual bool showIcon
        {
            get { return false;}
        }
    }
}
