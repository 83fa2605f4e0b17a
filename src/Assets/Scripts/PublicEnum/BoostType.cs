/*
 * Boost kinds: Engineer is 0, Boost1 to Boost9 follow, and Null is last at 10.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum BoostType
    {
        Engineer,
        Boost1,
        Boost2,
        Boost3,
        Boost4,
        Boost5,
        Boost6,
        Boost7,
        Boost8,
        Boost9,
        Null
    }
}
