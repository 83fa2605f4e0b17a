/*
 * Names CannonType.Null as the value for an empty cannon slot.
 */
using Assets.Scripts.PublicEnum;

namespace Assets.Scripts.Echonomic.Slot
{
    public static class CannonTypeAll
    {
        public const CannonType Empty = CannonType.Null;
    }
}
