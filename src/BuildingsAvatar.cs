/// <summary>
/// Maximum level per building as a byte, so each cap is at most 255, mirroring the level fields of
/// BuildingLevelsAdapter. Only hangarMaxLevel is an int. BuildingLevelsAdapter.buildingsMaxLevels
/// holds an instance.
/// </summary>
public class BuildingsAvatar
{
	public byte crystallCollectorMaxLevel;

	public byte crystallStorageMaxLevel;

	public byte deuteriumCollectorMaxLevel;

	public byte deuteriumStorageMaxLevel;

	public byte metallCollectorMaxLevel;

	public byte metallStorageMaxLevel;

	public byte naniteFactoryMaxLevel;

	public byte roboticFactoryMaxLevel;

	public byte solarCollectorMaxLevel;

  public byte termoEnergyCollectorMax;

	public byte researchLabMaxLevel;

	public byte shipYardMaxLevel;

	public byte warfareCenterMaxLevel;

	public byte defencePlatformMaxLevel;

	public byte portalStationMaxLevel;

  public byte motherShipMaxLevel;

  public int hangarMaxLevel;
}
