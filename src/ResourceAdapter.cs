/// <summary>
/// User resource counts: mine and map amounts, totals, coins, tokens, and workers as a byte.
/// </summary>
public class ResourceAdapter
{
	public int mineMet;

  public int mineCr;

  public int mapMet;

  public int mapCr;

	public int met;

	public int cr;

	public int coins;

	public int tokens;

  public byte workers;
}
