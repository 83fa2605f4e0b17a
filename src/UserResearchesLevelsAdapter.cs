/// <summary>
/// Research levels as named int fields, one per technology or drive, plus a
/// ResearchLevelRestrictions object. Unlike the single array in ResearchLevelAdapter, each level
/// here has its own field.
/// </summary>
public class UserResearchesLevelsAdapter
{
	public int spyTechnologyLevel;

	public int computerTechnology;

	public int weaponsTechnology;

	public int shieldingTechnology;

	public int armourTechnology;

	public int energyTechnology;

	public int hyperspaceTechnology;

	public int combustionDrive;

	public int impulseDrive;

	public int hyperspaceDrive;

	public int laserTechnology;

	public int ionTechnology;

	public int plasmaTechnology;

	public int intergalacticResearchNetwork;

  public int astrophysics;

	public int gravitonTechnology;

  public ResearchLevelRestrictions researchLevelRestrictions;
}
