/*
 * Global static state for the client: server addresses derived from serverIP, player identity
 * chosen by platform, fleet, slot and research state, balance values, and the player's rating,
 * league, level and XP. The rating, league and level methods refresh the quick menu's player info
 * after a change, so QuickMenuHandlerScript.quickMenu must exist before they are called. AddXP
 * turns surplus XP into levels using XPTable and records in xpEvent whether a level was gained.
 */
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

public class UniverseSystemInfo
{
    public static bool Demo = true;

    private static string _serverIP ="203.0.113.10:8080";

    /// <summary>
    /// Setting serverIP rebuilds server and socketServ. Assigning those two fields directly does
    /// not change serverIP.
    /// </summary>
    public static string serverIP
    {
        get { return _serverIP; }
        set {
			_serverIP = value;
			server = "http://" + serverIP + "/UniverseRush_Flax/rest/";
			socketServ = "http://"+serverIP+"/UniverseRush_Flax/fleetBuildSocket";
		}
    }
    /// <summary>
    /// Static initializers run in textual order, so these read serverIP after _serverIP above has
    /// been set.
    /// </summary>
    public static string server = "http://" + serverIP + "/UniverseRush_Flax/rest/";
    public static string socketServ = "http://" + serverIP + "/UniverseRush_Flax/fleetBuildSocket";
    public static string balanser = "http://lb2.game-server.example/";
    public static string PayServer = "http://pay.game-server.example";

    /// <summary>
    /// Three inner arrays, each null until assigned. AttackFleetsFly has the same length of 3.
    /// </summary>
    public static int[][] AttackFleets = new int[3][];
    public static bool[] AttackFleetsFly = new bool[3];

	public static bool needTutor = true;
    public static string kickStarterUrl = "kickstarter.com";
    public static bool kickStarterAvaliable = false;



    public static bool TestFontSWF = false;

    public static string version = "1.2.6";

	public static bool canDestroyCutShip = true;

	public static bool menuUpgradeOpen=false;

	public enum SelectionMenuState
	{
		Nothing = 0,
		MenuLevel1,
		MenuLevel2,
		MenuLevel3,
		MenuLevel4,
		Breack,
	}
    public static SelectionMenuState selectionMenuState = SelectionMenuState.Nothing;

	public static int shipYardQueueAmount = 0;

    // variables for game balance
    public static int portalSpeed = 20;
    public static int portalFleetCapacity = 20;
    public static int portalWaveAmount = 1;

    public static int manaPool = 21;

	public static int[] slotsLevel;
	
	public static CannonType[] slotsCannonType;

    /// <summary>
    /// Starts empty, while the defender and attacker dictionaries below start as null.
    /// </summary>
    public static Dictionary<ResearchType, int> researchsLevels = new Dictionary<ResearchType, int>();

    public static Dictionary<ResearchType, int> defendersResearchLevels = null;
    public static Dictionary<ResearchType, int> attackerResearchLevels = null;


    public static bool RecyclerFleetFly;
    public static bool SpyFleetFly;
    public static Dictionary<ShipType, int> Ships;

    public static List<MapEvent> mapPirateEvents = new List<MapEvent>();
    public static List<MapEvent> mapOpponentEvents = new List<MapEvent>();

    public static bool wasSocketError = false;

    public static int[] globalRandoms = new int[] { 10, 16, 7, 6, 17, 5, 13, 8, 4, 11, 2, 12, 5, 3, 14, 9, 1, 0, 14, 9, 18, 12, 15, 6, 7, 13, 16, 19, 15, 11, 4, 8, 18, 2, 1, 19, 0, 10, 17, 3 };

    public static int civilResearchAmount = 8;
    public static int attackUnitResearchAmount = 18;
    public static int defenceUnitResearchAmount = 18;
    public static int spellResearchAmount = 5;
    public static int bonusResearchAmount = 1;


    public static float CapturedPlanetAmount = 1f;
    public static ShipType hangarShipType = ShipType.Null;


	public static bool canOpenMap;
	public static bool openBattle;


	/// <summary>
	/// On Android this returns the GooglePlayManager player id, and on iPhone the Social local user
	/// id. On other platforms it hashes the device id, turns that to a string, hashes the string
	/// again and turns the result to a string.
	/// </summary>
	public static string UID
	{
		get
		{

			switch (UnityEngine.Application.platform)
			{
		case UnityEngine.RuntimePlatform.Android:
			{
				return GooglePlayManager.instance.player.playerId;
			}
		case UnityEngine.RuntimePlatform.IPhonePlayer:
			{
				return UnityEngine.Social.localUser.id;
			}
		default:
			{
				return (UnityEngine.SystemInfo.deviceUniqueIdentifier.GetHashCode().ToString().GetHashCode()).ToString();
			}
			}
		}
	}

	public static string userName
	{
		get
        {
            // A nick longer than 2 characters takes priority. A null or shorter nick falls through
            // to the platform name.
            if (AdaptersManager.Instance().InitialInfo.nick != null && AdaptersManager.Instance().InitialInfo.nick.Length > 2)
            {
                return AdaptersManager.Instance().InitialInfo.nick;
            }
            switch (UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:
			{
				return GooglePlayManager.instance.player.name;
			}
			case UnityEngine.RuntimePlatform.IPhonePlayer:
			{
				return UnityEngine.Social.localUser.userName;
			}
			default:
			{
				// Unlike UID, this applies only one hash to the device id.
				return (UnityEngine.SystemInfo.deviceUniqueIdentifier.GetHashCode().ToString());
			}
			}
		}
	}

    /// <summary>
    /// Private setters force changes through the methods below, which refresh the player panel.
    /// </summary>
    public static int rate { get; private set; }
    public static int userLevel { get; private set; }
    public static int userLeague { get; private set; }
    public static int userXP { get; private set; }

    public enum XPEvent { None, AddXP, LevelUP }

    public static XPEvent xpEvent=XPEvent.None;

    public static void SetRate(int rating)
    {
        // Always refreshes, even when the rating is unchanged.
        rate = rating; 
		QuickMenuHandlerScript.quickMenu.InitPlayerInfoPanel();
    }
    public static void SetLeague(int league)
    {
        // Refreshes only on a real change of league.
        if (userLeague != league)
        {
            userLeague = league;
			QuickMenuHandlerScript.quickMenu.InitPlayerInfoPanel();
        }
    }
    public static void AddRating(int additionalRating)
    {
        rate += additionalRating;
        QuickMenuHandlerScript.quickMenu.InitPlayerInfoPanel();
    }

    /// <summary>
    /// Sets level and XP directly, with no level-up check, and refreshes both the panel and the
    /// bar.
    /// </summary>
    public static void SetXPAndLevel(int level, int XP)
    {
        userLevel = level;
        userXP = XP;
        QuickMenuHandlerScript.quickMenu.InitPlayerInfoPanel();
		QuickMenuHandlerScript.quickMenu.InitPlayerInfoBar();
    }
    public static void AddXP(int additionalXP)
    {
        userXP += additionalXP;
        // A pending LevelUP is never downgraded to AddXP by later XP gains.
        if (xpEvent != XPEvent.LevelUP)
        {
            xpEvent = XPEvent.AddXP;
        }
        CheckUpgradeLevel();       
    }
    
    private static void CheckUpgradeLevel()
    {
        bool wasLevelUp = false;
        wasLevelUp = findLevelRec(wasLevelUp);
        if (wasLevelUp)
        {
            // LevelUP is only raised here, and it stays until other code resets xpEvent.
            xpEvent = XPEvent.LevelUP;          
        }
    }
    
    /// <summary>
    /// Repeatedly subtracts the threshold for the current level while XP covers it. For example,
    /// with thresholds of 100 at level 1, 120 at level 2 and 200 at level 3, level 1 with 250 XP
    /// becomes level 2 with 150, then level 3 with 30, and stops.
    /// </summary>
    private static bool findLevelRec(bool wasLevelUp)
    {
        if (userXP >= XPTable.table[userLevel])
        {
            userXP -= XPTable.table[userLevel];
            userLevel++;
            wasLevelUp = true;
            return findLevelRec(wasLevelUp);
        }
        return wasLevelUp;
    }

	public static bool visit;
	public static bool visitFromMap;
	public static System.DateTime LastTouchTime;
	public static bool android;

}
