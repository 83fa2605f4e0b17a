/// <summary>
/// Current level of each base building as a byte, so each level tops out at 255, with the matching
/// maximums held in buildingsMaxLevels. The fields slots, slotMaxLevel and hangarLevel are ints
/// instead.
/// </summary>
public class BuildingLevelsAdapter
{
	public BuildingsAvatar buildingsMaxLevels;

	public byte crystallCollectorLevel;

	public byte crystallStorageLevel;

	public byte deuteriumCollectorLevel;

	public byte deuteriumStorageLevel;

	public byte metallCollectorLevel;

	public byte metallStorageLevel;

	public byte naniteFactoryLevel;

	public byte roboticFactoryLevel;

	public byte solarCollectorLevel;

  public byte termoEnergyCollector;

	public byte researchLabLevel;

	public byte shipYardLevel;

	public byte warfareCenterLevel;

	public byte defencePlatformLevel;

	public byte portalStationLevel;

  public byte motherShipLevel;
  
  public int[] slots;

	public int slotMaxLevel;

  public int hangarLevel;
}
