/*
 * Map refresh payload: update interval, server time as text, the user's planets, investigated
 * system numbers, system count and the two event lists.
 */
using System.Collections.Generic;

public class MapInfoAdapter
{
	public int nearestMapUpdateIntervalSeconds;

  public string currentservertime;

	public List<PlanetInfoAdapter> userMap;

	public List<int> investigatedSystemNumbers;

	public int systemsAmount;

	public List<MapEvent> planetRestoreEvents;

	public List<MapEvent> opponentMapEvents;
}
