/// <summary>
/// Plain data holder with one maximum level per research technology, in sixteen int fields. Nothing
/// here enforces a range, so any limits depend on the code that fills and reads it.
/// </summary>
public class ResearchLevelRestrictions
{
    public int spyTechnologyMaxLevel;

    public int computerTechnologyMaxLevel;

    public int weaponsTechnologyMaxLevel;

    public int shieldingTechnologyMaxLevel;

    public int armourTechnologyMaxLevel;

    public int energyTechnologyMaxLevel;

    public int hyperspaceTechnologyMaxLevel;

    public int combustionDriveMaxLevel;

    public int impulseDriveMaxLevel;

    public int hyperspaceDriveMaxLevel;

    public int laserTechnologyMaxLevel;

    public int ionTechnologyMaxLevel;

    public int plasmaTechnologyMaxLevel;

    public int intergalacticResearchNetworkMaxLevel;

    public int astrophysicsMaxLevel;

    public int gravitonTechnologyMaxLevel;
}
