/*
 * Armor classes L, M and H, with Null last rather than at 0.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ArmorType
    {
        L,
        M,
        H,
        Null
    }
}
