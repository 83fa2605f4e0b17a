/*
 * A node in the item-marker tree. A branch shows its icon when any child branch or leaf does. An
 * empty branch shows none.
 */
using System.Collections.Generic;

namespace Assets.Scripts.HandlerConditionItem
{
    public class ItemBranchInfo : AbstractItem
    {
        private List<AbstractItem> children = new List<AbstractItem>();

        public ItemBranchInfo()
        {
        }

        public ItemBranchInfo(ItemBranchInfo parent) : base(parent)
        {
            parent.AddChild(this);
        }

        public void AddChild(AbstractItem child)
        {
            children.Add(child);
        }

        public override bool showIcon
        {
            get { return children.Exists(child => child.showIcon); }
        }
    }
}
