/// <summary>
/// Purchase answer with resource and coin amounts, an ActiveBonus, revenue, purchase number, pack
/// type, delta hours and transaction id. ActiveBonus pairs a flag with a name and description.
/// </summary>
public class InAppAnswerAdapter
{
	public int r1_Amount;

	public int r2_Amount;

	public int coinsAmount;

	public ActiveBonus activeBonus;

  public double revenue;

  public int purchaseNumber;

  public string packType;

  public int deltaHours;

  public string transactionId;
}

public class ActiveBonus
{
	public bool bonus;

	public string bonus_name;

	public string bonus_des;
}
