/*
 * Slot bound to the first entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot1Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[0]; }
        set { ActiveCannon.cannonArray[0] = value; }
    }
}
