/*
 * Credit packs, numbered 0 to 5 in declaration order.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum CreditPackType
    {
        Credits1,
        Credits2,
        Credits3,
        Credits4,
        Credits5,
        Credits6
    }
}
