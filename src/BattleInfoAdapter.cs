/// <summary>
/// Battle record as an array of rounds, each holding attacker and defender shots with target number
/// and kill count.
/// </summary>
public class BattleInfoAdapter 
{
  public Rounds[] rounds;
}

public class Rounds
{
  public ShotsInfo[] atackerShots;

  public ShotsInfo[] defenderShots;
}

public class ShotsInfo
{
  public int numberOfTarget;

  public int killCount;
}
