/*
 * Serializable opponent snapshot for a battle: slot cannons and levels, defender ship queue,
 * research levels, reward, environment, online flag, level, random number, league and totem.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

[Serializable]
public class OpponentInfoAdapter
{

  public List<int> cannonsInSlots;

  public List<ShipType> defenderShipQueue;

  public List<byte> slotsLevels;

  public byte[] researcheslevels;

  public BattleRewardAdapter reward;

  public byte enviromentNumber;

  public bool online;

  public int opponentLevel;

  public int randomNumber;

  public int league;

  public int totem;
}
