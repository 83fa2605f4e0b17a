/*
 * Boost data: att and def int arrays, plus defBoostEnd and activeDefBoost values.
 */
using Assets.Scripts.PublicEnum;

public class UserBoostsAdapter
{
	public int[] att;

	public int[] def;

	public int defBoostEnd;

  public int activeDefBoost;
}
