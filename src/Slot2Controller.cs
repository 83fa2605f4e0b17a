/*
 * Slot bound to the second entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot2Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[1]; }
        set { ActiveCannon.cannonArray[1] = value; }
    }
}
