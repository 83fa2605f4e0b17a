/*
 * Shop item kinds, where Null is 0 and so the default.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ShopItemType
    {
        Null,
        Building,
        Boost,
        Resource,
        Credit
    }
}
