/// <summary>
/// Builds the map endpoint URLs by appending fixed paths to UniverseSystemInfo.server. Since they
/// are static readonly fields, they are computed once when the type initializes, so a later change
/// to that server value does not reach them.
/// </summary>
public class NWAPIConstants
{
    public static readonly string GetGlobalMapAPI = UniverseSystemInfo.server + "map/getMapInfo/";
    public static readonly string ScoutPlanetAPI = UniverseSystemInfo.server + "map/getPlanetInfo/";
    public static readonly string OpenSolarSystemValidationAPI = UniverseSystemInfo.server + "map/investigateSystem/";
    public static readonly string GetChangePlanetListAPI = UniverseSystemInfo.server + "map/getMapChanges/";
    public static readonly string AttackPlanetAPI = UniverseSystemInfo.server + "map/getOpponentInfo/";
    public static readonly string NewOpponentAPI = UniverseSystemInfo.server + "map/changeOpponent/";
}
