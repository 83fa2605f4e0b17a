/*
 * Slot bound to the fourth entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot4Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[3]; }
        set { ActiveCannon.cannonArray[3] = value; }
    }
}
