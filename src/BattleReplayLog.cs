/*
 * Battle record holding the client wave request and randoms index, attacker and defender research
 * arrays, and the commander researches, defender fleet, cannons, slot levels and totem used by
 * both sides.
 */
using System.Collections.Generic;


public class BattleReplayLog
{
  public int randomsIndex;
  public SendToServerWaveFormat clientBattleRequest;
  ///attacker

  public int[] attackerShipResearches;
  public int[] attackerSpellResearches;

  ///defender

  public int[] defenderCannonResearches;
  public int[] defenderFleetResearches;

  ///both

  public List<int> commanderResearches;
  public List<int> defenderFleet;
  public List<int> cannons;
  public List<byte> slotsLevels;
  public int totem;

}
