/*
 * Error number plus fleet number lists for the attacker's current fleet, the attacker's next fleet
 * and the defender's fleet.
 */
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class BattleNumbersAdapter
{
  public int errorNumber;

  public List<int> attaсkerNextFleetNums;

  public List<int> attaсkerCurrentFleetNums;

  public List<int> defenderFleetNums;
}
