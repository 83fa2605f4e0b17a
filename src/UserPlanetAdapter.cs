/// <summary>
/// A user's planet, located by system, sector and planet, with names, rating and user id.
/// </summary>
public class UserPlanetAdapter
{
	public int systemNumber;

	public int sectorNumber;

	public int planetNumber;

  public string sectorName;

  public string planetName;

  public int userRating;

  public int userId;

}
