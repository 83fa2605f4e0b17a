/*
 * Active build queue of ClientShipsBuildTask entries, plus the seconds remaining on the first
 * group.
 */
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

public class ShipBuildTaskAdapter
{
	public List<ClientShipsBuildTask> shipBuildQueue;

	public int firstGroupRemainingTimeSeconds;
}
