/// <summary>
/// Pairs a BattleReplayLog with the server's log text for one battle.
/// </summary>
public class ProblemBattlesAdapter
{
  public BattleReplayLog replay;

  public string serverLog;
}
