/// <summary>
/// Amounts returned for a donate action: r1, r2, coins and tokens.
/// </summary>
public class DonateActionAdapter
{
  public int r1_Amount;

  public int r2_Amount;

  public int coinsAmount;

  public int tokens;
}
