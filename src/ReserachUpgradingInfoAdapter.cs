/// <summary>
/// Active research tasks, each with research type, remaining grade time and full grade time.
/// </summary>
public class ReserachUpgradingInfoAdapter
{
  public ResearchUpgradingInfo[] activeResearches;
}

public class ResearchUpgradingInfo
{
  public int researchType;

  public int gradeTimeRemaining;

  public int gradeTime;
}
