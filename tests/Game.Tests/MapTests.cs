/*
 * Checks that the map answer from a local server becomes solar-system and planet controllers,
 * database rows and a selectable planet menu, and that opening systems, gathering debris and
 * entering a worm hole change resources and battle state. Field initializers start a server with
 * UserData and the serialized map. The constructor boots the client to the base on that port and
 * waits for the map adapter. Dispose closes the database and removes the per-test folder. Step
 * polls a condition while advancing frames, and Tap taps an object and runs one frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using DataLayer;
using GlobalMap;
using Host;
using LitJson;
using Microsoft.Data.Sqlite;
using MyClasses;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;
using Xunit;

public class MapTests : IDisposable
{
    /// <summary>
    /// User answer served alongside the map. Tests rely on met 900, coins 50 and wormHoles [false,
    /// true], which yields an empty worm-hole slot 0 and a hole in slot 1.
    /// </summary>
    private const string UserData = @"{
        ""buildingsLevelAdapter"": {
            ""buildingsMaxLevels"": { ""crystallCollectorMaxLevel"": 3, ""crystallStorageMaxLevel"": 3, ""metallCollectorMaxLevel"": 3,
                ""metallStorageMaxLevel"": 3, ""researchLabMaxLevel"": 3, ""shipYardMaxLevel"": 3, ""warfareCenterMaxLevel"": 3,
                ""defencePlatformMaxLevel"": 3, ""portalStationMaxLevel"": 3, ""motherShipMaxLevel"": 3, ""hangarMaxLevel"": 3 },
            ""crystallCollectorLevel"": 1, ""crystallStorageLevel"": 1, ""metallCollectorLevel"": 1, ""metallStorageLevel"": 2,
            ""researchLabLevel"": 1, ""shipYardLevel"": 1, ""warfareCenterLevel"": 1, ""defencePlatformLevel"": 1,
            ""portalStationLevel"": 1, ""motherShipLevel"": 2, ""slots"": [1, 1, 1, 1, 1, 1, 1, 1], ""slotMaxLevel"": 3, ""hangarLevel"": 1 },
        ""researchLevelAdapter"": { ""researchesLevels"": [0, 0, 0, 0, 0, 0, 0, 0, 0] },
        ""activeResearchTasks"": { ""activeResearches"": [] },
        ""activeBuildingsTasks"": { ""structureName"": [], ""status"": [], ""gradeTimeRemaining"": [], ""gradeTime"": [] },
        ""userResources"": { ""mineMet"": 0, ""mineCr"": 0, ""mapMet"": 0, ""mapCr"": 0, ""met"": 900, ""cr"": 300, ""coins"": 50, ""tokens"": 0, ""workers"": 2 },
        ""userShips"": { ""shipsAmount"": [4, 0, 0, 0, 0, 0], ""defenceFleetType"": 1 },
        ""userCannons"": { ""cannonsInSlots"": [0, 0, 0, 0, 0, 0, 0, 0] },
        ""shipActiveTask"": { ""shipBuildQueue"": [], ""firstGroupRemainingTimeSeconds"": 0 },
        ""achievements"": { ""achievementProgressAdapter"": [] },
        ""needUpdateMap"": false, ""league"": 1, ""level"": 3, ""expAmount"": 0, ""ratingAmount"": 0, ""inAppId"": ""1"", ""nick"": ""Tester"",
        ""serverTime"": 0, ""planetRestoreEvents"": [], ""opponentEvents"": [], ""wormHoles"": [false, true], ""loyaltyReward"": false,
        ""userBoosts"": { ""att"": [0, 0], ""def"": [0, 0], ""defBoostEnd"": 0, ""activeDefBoost"": 0 }, ""dayNumber"": 0, ""robot"": false, ""newsId"": """" }";

    /// <summary>
    /// Three planets in systems 0 and 1, two of them captured, with only system 0 investigated out
    /// of 3. The first test checks each of these values after the client turns them into
    /// controllers and rows.
    /// </summary>
    private static readonly MapInfoAdapter map = new MapInfoAdapter
    {
        nearestMapUpdateIntervalSeconds = 3600,
        currentservertime = "1000",
        userMap = new List<PlanetInfoAdapter>
        {
            new PlanetInfoAdapter { systemNumber = 0, planetNumber = 0, inhabitantName = "Pirates", inhabitantLevel = 1, planetTypeInt = (int)PlanetType.NPC, presetNumber = 2 },
            new PlanetInfoAdapter { systemNumber = 0, planetNumber = 1, inhabitantName = "Ann", inhabitantLevel = 4, planetTypeInt = (int)PlanetType.Opponent, captured = true },
            new PlanetInfoAdapter { systemNumber = 1, planetNumber = 2, inhabitantName = "Bob", inhabitantLevel = 6, planetTypeInt = (int)PlanetType.Opponent, captured = true }
        },
        investigatedSystemNumbers = new List<int> { 0 },
        systemsAmount = 3,
        planetRestoreEvents = new List<MapEvent>(),
        opponentMapEvents = new List<MapEvent>()
    };

    /// <summary>
    /// C# runs field initializers in text order before the constructor body, so the server is
    /// listening before StartToBase connects to this port.
    /// </summary>
    private readonly int port = StartTests.StartServer("user", UserData, "map", JsonMapper.ToJson(map));

    /// <summary>
    /// Each test instance gets its own folder for client files, and Dispose deletes it recursively.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "map-tests-" + Guid.NewGuid().ToString("N"));
    private readonly GMController gm;
    private readonly PlanetMenu3D menu;

    public MapTests()
    {
        StartTests.StartToBase(port, folder, new Commands(TextWriter.Null), true);
        gm = GMController.instanse;
        menu = GameObject.Find("FlashGUI_Map").GetComponent<PlanetMenu3D>();
        // Blocks until the map adapter is parsed, so every test starts with systems and planets
        // already built.
        Step(() => AdaptersManager.Instance().mapInfo_AA != null);
    }

    /// <summary>
    /// Runs at most 600 frames with a 5 ms sleep each and stops as soon as done holds. If done is
    /// already true, no frame runs.
    /// </summary>
    private static void Step(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(5);
        }
        // Evaluates done once more, so a timeout fails the test instead of letting later asserts
        // run on a half-finished state.
        Assert.True(done());
    }

    /// <summary>
    /// The extra frame lets work started by the tap take effect before the caller asserts.
    /// </summary>
    private void Tap(GameObject target)
    {
        EngineHost.Tap(target);
        EngineHost.Step();
    }

    public void Dispose()
    {
        // The database is closed and SQLite pools are cleared before the folder is deleted, since
        // pooled connections can keep the database file open.
        MonoSingleton<DatabaseManager>.Instance.Close();
        EngineHost.Reset();
        SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void MapDataBecomesTheSystemsPlanetsAndStore()
    {
        GMSolarSystemController[] systems = gm._allSolarSystems.ToArray();
        Assert.Equal(3, systems.Length);
        // The GMController singleton must be the component on the MapCamera object, not a separate
        // instance.
        Assert.Same(GameObject.Find("MapCamera").GetComponent<GMController>(), gm);

        DBPlanet pirate = systems[0].planets[0].PlanetData;
        Assert.Equal(PlanetType.NPC, pirate.PlanetType);
        Assert.Equal(1, pirate.Level);
        Assert.False(pirate.Captured);
        DBPlanet captured = systems[0].planets[1].PlanetData;
        Assert.Equal("Ann", captured.Name);
        Assert.True(captured.Captured);
        Assert.Equal(PlanetType.Opponent, systems[1].planets[2].PlanetData.PlanetType);
        Assert.Equal(6, systems[1].planets[2].PlanetData.Level);
        // Expected prefab index is (system * 5 + planet) % 4, so Bob at system 1, planet 2 gives 7
        // % 4 = 3.
        Assert.Equal((1 * 5 + 2) % 4, systems[1].planets[2].prefabNumber);
        // Slot 2 of system 0 has no planet in the map data, so it carries no data and its object
        // is hidden, while the pirate slot 0 stays active.
        Assert.Null(systems[0].planets[2].PlanetData);
        Assert.False(systems[0].planets[2].gameObject.activeSelf);
        Assert.True(systems[0].planets[0].gameObject.activeSelf);

        // Only system 0 is in investigatedSystemNumbers, so it alone is open. The next system is
        // buyable and the one after is not.
        Assert.True(systems[0].SolarSystemData.IsOpen);
        Assert.False(systems[1].SolarSystemData.IsOpen);
        Assert.True(systems[1].SolarSystemData.IsCanBuy);
        Assert.False(systems[2].SolarSystemData.IsCanBuy);

        DatabaseManager store = MonoSingleton<DatabaseManager>.Instance;
        List<DBPlanet> kept = store.GetPlanetsList();
        Assert.Equal(3, kept.Count);
        // The saved Bob sits at system 1, planet 2, so GetPlanetData takes the planet number first
        // and then the system number, as the (1, 0) lookup of Ann also shows.
        DBPlanet keptBob = store.GetPlanetData(2, 1);
        Assert.Equal("Bob", keptBob.Name);
        Assert.Equal(PlanetType.Opponent, keptBob.PlanetType);
        Assert.True(store.GetPlanetData(1, 0).Captured);
        Assert.Equal(new[] { true, false, false }, store.GetSolarSystemsList().OrderBy(s => s.Id).Select(s => s.IsOpen));
        // Ann and Bob are the two captured planets, giving 2.
        Assert.Equal(2f, UniverseSystemInfo.CapturedPlanetAmount);

        Assert.False(gm.moveContainer.activeSelf);
        // The move container stays hidden until the map is shown. Tapping Ann's planet selects the
        // very same DBPlanet instance and moves the camera to its x within 3 decimals.
        gm.Show_Hide_Map();
        Tap(systems[0].planets[1].gameObject);
        Assert.Same(captured, menu._selectedPlanetData);
        Assert.Equal(systems[0].planets[1].transform.position.x, gm.transform.position.x, 3);
        gm.Hide_Map();
        Assert.False(gm.moveContainer.activeSelf);
    }

    [Fact]
    public void OpeningASystemCostsItsPriceAndTheShortfallInCredits()
    {
        EntityManager entity = EntityManager.GetInstance();
        GMSolarSystemController second = gm._allSolarSystems[1];
        // The expected values imply a price of 1000 for system 1: the 900 in storage is spent to
        // 0, and the missing 100 is charged as Converter.ResourceToCredit(100).
        entity.TotalR1InStorages = 900;
        float coins = entity.TotalCoins;

        second.SendOpenValidationRequest();
        Step(() => second.SolarSystemData.IsOpen);

        Assert.Equal(0f, entity.TotalR1InStorages);
        Assert.Equal(coins - Converter.ResourceToCredit(100), entity.TotalCoins);
        Assert.True(MonoSingleton<DatabaseManager>.Instance.GetSolarSystemsList().Single(s => s.Id == 1).IsOpen);
        // Whether system 2 becomes buyable is derived from the Common8 research bonus at the
        // current level: IsCanBuy must equal 2 < (int)bonus, not a fixed value.
        float area = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common8, UniverseSystemInfo.researchsLevels[ResearchType.Common8]).bonus;
        Assert.Equal(2 < (int)area, gm._allSolarSystems[2].SolarSystemData.IsCanBuy);

        // Same rule for system 2 with 1000 in storage and a 500 shortfall, which implies a price
        // of 1500.
        entity.TotalR1InStorages = 1000;
        coins = entity.TotalCoins;
        gm._allSolarSystems[2].SendOpenValidationRequest();
        Step(() => gm._allSolarSystems[2].SolarSystemData.IsOpen);
        Assert.Equal(0f, entity.TotalR1InStorages);
        Assert.Equal(coins - Converter.ResourceToCredit(500), entity.TotalCoins);
    }

    [Fact]
    public void DebrisFieldGathersCancelsAndIsGoneWhenTheQueueFinishes()
    {
        EntityManager entity = EntityManager.GetInstance();
        GMDebrisController field = gm.debrisPos[0].GetComponent<GMDebrisController>();
        DebrisInfo info = AdaptersManager.Instance().Debris.debrisInfo[0];
        Assert.Same(info, field.info);
        int cost = DebrisParam.GetDebrisCost(info.debrisType);
        // Storage starts one debris cost short of 1000, so a refunded cancel brings it back to
        // exactly 1000.
        entity.TotalR1InStorages = 1000 - cost;

        gm.Show_Hide_Map();
        // Right after the tap, the debris menu already shows inProgress, with one queued debris
        // task and time remaining.
        Tap(gm.debrisPos[0]);
        MovieClip debrisMenu = menu.debrisMenu.getChildByName<MovieClip>("info");
        Assert.True(info.remTime > 0);
        Assert.Single(entity.TaskQueue._debrisQueue);
        Assert.Equal("inProgress", debrisMenu.currentLabel);

        // Cancel clears the task and refunds the cost, but the field stays on the map.
        debrisMenu.getChildByName<MovieClip>("cancel").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        Step(() => info.remTime == 0);
        Assert.Equal(1000f, entity.TotalR1InStorages);
        Assert.Empty(entity.TaskQueue._debrisQueue);
        Assert.True(gm.debrisPos[0].activeSelf);

        float coins = entity.TotalCoins;
        Tap(gm.debrisPos[0]);
        debrisMenu.getChildByName<MovieClip>("gather").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        // Gathering again charges the cost once more and restarts the full debris time.
        Step(() => info.remTime > 0);
        Assert.Equal(DebrisParam.GetDebrisTime(info.debrisType), info.remTime);
        Assert.Equal(1000f - cost, entity.TotalR1InStorages);
        Assert.Single(entity.TaskQueue._debrisQueue);
        Assert.Equal("inProgress", debrisMenu.currentLabel);
        // Each frame now advances 5 seconds, so the gather finishes within Step's 600-frame limit.
        // When it ends, the field hides, the reward is added to coins and the queue empties.
        EngineHost.FrameSeconds = 5f;
        Step(() => !gm.debrisPos[0].activeSelf);
        Assert.Equal(0, info.remTime);
        Assert.Equal(coins + DebrisParam.GetDebrisReward(info.debrisType), entity.TotalCoins);
        Assert.Empty(entity.TaskQueue._debrisQueue);
    }

    [Fact]
    public void WormHoleOnTheMapCarriesItsDataIntoTheBattle()
    {
        GameObject hole = gm.wormHolesContainer.currentWormHoles[1];
        WormHoleData data = hole.GetComponent<WormHoleController>().wormHoleData;
        Assert.Null(gm.wormHolesContainer.currentWormHoles[0]);
        Assert.Equal(1, data.wormHoleNumber);
        // The hole's system index is placeForHoleNum + 1, and that system is flagged BlackHole.
        Assert.True(gm._allSolarSystems[data.placeForHoleNum + 1].SolarSystemData.BlackHole);
        EntityManager.GetInstance().TotalR1InStorages = 1000;

        gm.Show_Hide_Map();
        Tap(hole);
        // wormHoleMenu is private on PlanetMenu3D, so it is read by reflection to reach its enter
        // button.
        MovieClip enter = ((MovieClip)typeof(PlanetMenu3D).GetField("wormHoleMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu)).getChildByName<MovieClip>("enter");
        enter.dispatchEvent(new MouseEvent(MouseEvent.CLICK));

        Assert.Equal(BattleController.BattleType.WormHoleScout, BattleController.battleType);
        // The battle receives a separate WormHoleData object carrying the same number, name and
        // place as the one on the map.
        Assert.NotSame(data, BattleController.selectedWormHole);
        Assert.Equal(1, BattleController.selectedWormHole.wormHoleNumber);
        Assert.Equal(data.holeName, BattleController.selectedWormHole.holeName);
        Assert.Equal(data.placeForHoleNum, BattleController.selectedWormHole.placeForHoleNum);
    }
}
