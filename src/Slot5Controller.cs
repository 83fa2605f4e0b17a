/*
 * Slot bound to the fifth entry of the shared ActiveCannon.cannonArray.
 */
using Assets.Scripts.PublicEnum;

public class Slot5Controller : AbstractSlotController
{
    public override CannonType currentCannon
    {
        get { return ActiveCannon.cannonArray[4]; }
        set { ActiveCannon.cannonArray[4] = value; }
    }
}
