/*
 * Server-side boost kinds, where Empty is 0 and the default.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum BoostServerType
    {
        Empty,
        DefenceBoost1,
        DefenceBoost2,
        AttackBoost1,
        AttackBoost2
    }
}
