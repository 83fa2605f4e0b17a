/*
 * Cannon placed in each slot, stored as an array of CannonType values.
 */
using Assets.Scripts.PublicEnum;

public class CannonsInSlotsAdapter
{
  public CannonType[] cannonsInSlots;
}
