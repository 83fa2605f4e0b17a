/*
 * Ship build request as a list of ClientShipsBuildTask entries. The two-argument constructor
 * stores the ship type in groupType, and the empty one leaves both fields zero.
 */
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

public class ShipBuildRequestAdapter
{
	public List<ClientShipsBuildTask> shipBuildQueue;
}

public class ClientShipsBuildTask
{
	public int shipsAmount;

  public int groupType;

  public ClientShipsBuildTask (int amount, int shipType)
  {
    shipsAmount = amount;
    groupType = shipType;
  }

  public ClientShipsBuildTask()
  {
    
  }
}
