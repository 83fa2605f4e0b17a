/*
 * Plain holder for a unit's time, cost and space. The parameterless constructor leaves all three
 * at zero.
 */
using Assets.Scripts.PublicEnum;
using System.Diagnostics.Contracts;

public class UnitCosts
{
	public int Time;
	public int Cost;
	public int Space;

	public UnitCosts (int time, int cost, int space)
	{
		Time = time;
		Cost = cost;
		Space = space;
	}

	public UnitCosts ()
	{
	}
}
