/*
 * Map event record with event and planet type, time, planet and system numbers, opponent details,
 * rewards and collection flags.
 */
using System;
using Assets.Scripts.PublicEnum;
using DataLayer;

public class MapEvent
{
	public PlanetEventType eventType;

	public bool revenge;

	public long eventTime;

	public PlanetType planetType;

	public int opponentLevel;

	public string opponentName;

  public int opponentRating;

	public MapLogRewardAdapter rewards;

	public int planetNumber;

	public int systemNumber;

  public int coinsAmount;

  public bool rewardCollected;

  /// <summary>
  /// Every new instance starts with this flag set to true.
  /// </summary>
  public bool newEvent = true;


  /// <summary>
  /// Equality ignores every field except eventTime and opponentName, so List methods such as
  /// Contains and Remove treat two events at the same time against the same opponent as equal, even
  /// when their rewards differ.
  /// </summary>
  public override bool Equals(System.Object obj)
  {
    if (obj == null || GetType() != obj.GetType())
    {
      return false;
    }
    return ((MapEvent)obj).eventTime == eventTime && ((MapEvent)obj).opponentName == opponentName;
  }
  
  /// <summary>
  /// Runs the same test as Equals; newEvent plays no part in either method.
  /// </summary>
  public bool EqualsWithOutNew(System.Object obj)
  {
    if (obj == null || GetType() != obj.GetType())
    {
      return false;
    }
    return ((MapEvent)obj).eventTime == eventTime && ((MapEvent)obj).opponentName == opponentName;
  }
}
