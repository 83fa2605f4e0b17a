/*
 * An item-tree leaf that joins its parent branch. It shows its icon only while its condition is
 * New.
 */
namespace Assets.Scripts.HandlerConditionItem
{
    public class ItemLeafInfo : AbstractItem
    {
        public ItemCondition condition;

        public ItemLeafInfo(ItemBranchInfo parent) : base(parent)
        {
            parent.AddChild(this);
        }

        public override bool showIcon
        {
            get { return condition == ItemCondition.New; }
        }
    }
}
