/*
 * Slot bound to the seventh entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot7Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[6]; }
        set { ActiveCannon.cannonArray[6] = value; }
    }
}
