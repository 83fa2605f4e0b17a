/*
 * Cannon kinds, where Null is 0 and so the default of an unset value.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum CannonType
    {
        Null,
        Cannon1,
        Cannon2,
        Cannon3,
        Cannon4,
        Cannon5,
        Cannon6
    }
}
