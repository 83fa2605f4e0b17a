/*
 * Level and maximum level that InstantiateBuilding applies to a building model.
 */
using System.Runtime.CompilerServices;

public class StateForObjects
{
	public int level;

	public int maxLevel;

	public StateForObjects(int level, int maxLevel)
	{
		this.level = level;
		this.maxLevel = maxLevel;
	}
}
