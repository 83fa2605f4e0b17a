/*
 * Slot bound to the eighth entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot8Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[7]; }
        set { ActiveCannon.cannonArray[7] = value; }
    }
}
