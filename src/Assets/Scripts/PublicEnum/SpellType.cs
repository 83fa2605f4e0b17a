/*
 * Lists spell kinds, with Null as the value for no spell.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum SpellType
    {
        Damage,
        Freeze,
        Focus,
        MassDamage,
        MassFreeze,
        DoubleDamage,
        Null
    }
}
