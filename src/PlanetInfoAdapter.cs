/// <summary>
/// One planet of MapInfoAdapter.userMap, with inhabitant, location, league, type and capture
/// details.
/// </summary>
public class PlanetInfoAdapter
{
	public int inhabitantLevel;

	public int presetNumber;

	public int planetNumber;

	public int systemNumber;

  public int league;

  public string inhabitantName;

  public int planetTypeInt;

	public bool captured;
  
  public int timeToChangeOpponent;
}
