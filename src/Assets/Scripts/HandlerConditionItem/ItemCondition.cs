/*
 * Item condition values 0, 1 and 2 as NewItemHandler stores them. Unset reads as Null.
 */
namespace Assets.Scripts.HandlerConditionItem
{
    public enum ItemCondition
    {
        Null,
        New,
        Open
    }
}
