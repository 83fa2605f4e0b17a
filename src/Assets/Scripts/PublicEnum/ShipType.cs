/*
 * Ship kinds, where Null is 0, then three light and three heavy.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ShipType
    {
        Null,
        Light1,
        Light2,
        Light3,
        Heavy1,
        Heavy2,
        Heavy3
    }
}
