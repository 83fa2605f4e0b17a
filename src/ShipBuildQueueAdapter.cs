/// <summary>
/// Queue entry: ship amount and type, with per-ship and remaining build seconds.
/// </summary>
public class ShipBuildQueueAdapter
{
	public int shipAmount;

	public int shipType;

  public int singleShipGradeTimeSeconds;

  public int lastGradedShipRemainingTimeSeconds;
}
