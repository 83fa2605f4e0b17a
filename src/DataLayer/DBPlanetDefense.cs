/*
 * Empty class in the data layer, with no members.
 */
namespace DataLayer
{
	public class DBPlanetDefense
	{
	}
}
