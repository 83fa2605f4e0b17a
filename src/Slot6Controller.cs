/*
 * Slot bound to the sixth entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot6Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[5]; }
        set { ActiveCannon.cannonArray[5] = value; }
    }
}
