/// <summary>
/// A wormhole's number, place, name and opponent; the second constructor copies all four fields
/// from another instance.
/// </summary>
public class WormHoleData
{
	public int wormHoleNumber;
	public int placeForHoleNum;
	public string holeName;
	public OpponentInfoAdapter opponent;

	public WormHoleData()
	{
	}

	public WormHoleData(WormHoleData other)
	{
		wormHoleNumber = other.wormHoleNumber;
		placeForHoleNum = other.placeForHoleNum;
		holeName = other.holeName;
		opponent = other.opponent;
	}
}
