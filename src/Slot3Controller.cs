/*
 * Slot bound to the third entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot3Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[2]; }
        set { ActiveCannon.cannonArray[2] = value; }
    }
}
