/*
 * Serializable battle reward: win and lose rating, metall and crystall costs, and coins reward.
 */
using System;

[Serializable]
public class BattleRewardAdapter {

  public int winRating;
  public int loseRating;
  public int metallCost;
  public int crystallCost;
  public int coinsReward;

}
