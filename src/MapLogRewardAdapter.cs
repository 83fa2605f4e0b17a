/// <summary>
/// Reward amounts attached to a MapEvent: metall, crystall, coins and rating.
/// </summary>
public class MapLogRewardAdapter
{
	public int metallAmount;

	public int crystallAmount;

  public int coinsReward;

  public int ratingAmount;
}
