/*
 * The two captain kinds, numbered 0 and 1.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum CapitanType
    {
        Captain1,
        Captain2
    }
}
