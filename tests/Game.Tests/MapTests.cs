using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using DataLayer;
using GlobalMap;
using LitJson;
using Microsoft.Data.Sqlite;
using MyClasses;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;
using Xunit;

public class MapTests : IDisposable
{
    private const int MapLayer = 9;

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
        ""dayNumber"": 0, ""robot"": false, ""newsId"": """" }";

    private static readonly Type[] buildingTables =
    {
        typeof(ResourceBase1Table), typeof(ResourceBase2Table), typeof(ResourceStore1Table), typeof(ResourceStore2Table),
        typeof(MotherShipTable), typeof(ShipYardTable), typeof(ResearchLabTable), typeof(WarfareCenterTable),
        typeof(DefencePlatformTable), typeof(PortalStationTable), typeof(SlotTable), typeof(Resource1MapTable),
        typeof(Resource2MapTable), typeof(HangarTable)
    };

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

    private static readonly int port = StartServer();

    private readonly string folder = Path.Combine(Path.GetTempPath(), "map-tests-" + Guid.NewGuid().ToString("N"));
    private readonly GMController gm;
    private readonly PlanetMenu3D menu;

    private static int StartServer()
    {
        string data = Path.Combine(Path.GetTempPath(), "map-tests-server-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
        {
            File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
        }
        File.WriteAllText(Path.Combine(data, "map.json"), JsonMapper.ToJson(map));
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Server.Start(free, data);
        return free;
    }

    public MapTests()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(folder);
        EngineHost.SetFolders(folder, folder, Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        UniverseSystemInfo.serverIP = "127.0.0.1:" + port;
        UniverseSystemInfo.visit = false;

        AdaptersManager adapters = BaseLayout.Adapter(UserData);
        adapters.Debris = new DebrisInfoAdapter { debrisInfo = new List<DebrisInfo> { new DebrisInfo { debrisType = 0, debrisNum = 0 } } };
        foreach (Type table in buildingTables)
        {
            table.GetField("table").SetValue(null, Enumerable.Range(0, 4).Select(level => new PriseAndTime { res = 100 * level, time = 60, production = 3600 * level, capacity = 500 * level }).ToList());
        }
        ResearchTable.tables = Enum.GetValues(typeof(ResearchType)).Cast<ResearchType>().ToDictionary(type => type,
            type => Enumerable.Range(0, 4).Select(level => new PriseAndTime { res = 100, time = 60, restriction = 1, bonus = type == ResearchType.Common8 ? level + 2 : 100 * (level + 1) }).ToList());
        typeof(AdaptersManager).GetMethod("InitPrices", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(adapters, null);

        GameObject hud = BaseLayout.CameraAndHud();
        GameObject flash = new GameObject("FlashGUI");
        flash.AddComponent<MainMovieClipBehaviour>().enabled = false;
        flash.GetComponent<MainMovieClipBehaviour>().OurStage = hud.GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        GameObject sounds = new GameObject("Sounds");
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<AudioListMenu>().open = new List<AudioClip>();
        sounds.AddComponent<AudioListButton>();
        sounds.AddComponent<AudioListSystem>();

        BaseLayout.Managers();

        GameObject mapGui = new GameObject("FlashGUI_Map");
        mapGui.AddComponent<MovieClipOverlayCameraBehaviour>();
        menu = mapGui.AddComponent<PlanetMenu3D>();
        mapGui.AddComponent<MapHandlerScript>();

        GameObject mapCamera = new GameObject("MapCamera");
        mapCamera.SetActive(false);
        menu.mapCamera = mapCamera.AddComponent<Camera>();
        menu.maskForPlanet = 1 << MapLayer;
        GameObject moveContainer = new GameObject("MapContainer");
        for (int s = 0; s < 3; s++)
        {
            GameObject system = MapObject("System" + s, moveContainer, new Vector3(100 * s, 0, 0));
            for (int p = 0; p < 3; p++)
            {
                MapObject("Planet" + p, system, new Vector3(100 * s, 0, 10 * p)).AddComponent<GMPlanetController>();
            }
            system.AddComponent<GMSolarSystemController>().SolarSystemData = new DBSolarSystem(s, "System" + s, false, false, 500 + 500 * s);
        }
        WormHolesContainer holes = new GameObject("WormHoles").AddComponent<WormHolesContainer>();
        holes.wormHoles = new[] { MapObject("Place0", moveContainer, Vector3.zero).transform, MapObject("Place1", moveContainer, Vector3.one).transform };
        holes.wormHolePrefab = new GameObject("WormHole");
        holes.wormHolePrefab.layer = MapLayer;
        holes.firstName = new List<string> { "Red" };
        holes.secondName = new List<string> { "Swarm" };
        gm = mapCamera.AddComponent<GMController>();
        gm.moveContainer = moveContainer;
        gm.planetMenu = menu;
        gm.wormHolesContainer = holes;
        gm.prefabAmount = 4;
        GameObject debris = MapObject("Debris0", moveContainer, new Vector3(0, 50, 0));
        debris.AddComponent<GMDebrisController>();
        gm.debrisPos = new[] { debris };
        mapCamera.SetActive(true);

        Step(() => AdaptersManager.Instance().mapInfo_AA != null);
    }

    private static GameObject MapObject(string name, GameObject parent, Vector3 position)
    {
        GameObject obj = new GameObject(name);
        obj.layer = MapLayer;
        obj.transform.parent = parent.transform;
        obj.transform.position = position;
        return obj;
    }

    private static void Step(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    private void Tap(GameObject target)
    {
        EngineHost.Tap(target);
        EngineHost.Step();
    }

    public void Dispose()
    {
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
        Assert.Same(GMController.instanse, gm);

        DBPlanet pirate = systems[0].planets[0].PlanetData;
        Assert.Equal(PlanetType.NPC, pirate.PlanetType);
        Assert.Equal(1, pirate.Level);
        Assert.False(pirate.Captured);
        DBPlanet captured = systems[0].planets[1].PlanetData;
        Assert.Equal("Ann", captured.Name);
        Assert.True(captured.Captured);
        Assert.Equal(PlanetType.Opponent, systems[1].planets[2].PlanetData.PlanetType);
        Assert.Equal(6, systems[1].planets[2].PlanetData.Level);
        Assert.Equal((1 * 5 + 2) % 4, systems[1].planets[2].prefabNumber);
        Assert.Null(systems[0].planets[2].PlanetData);
        Assert.False(systems[0].planets[2].gameObject.activeSelf);
        Assert.True(systems[0].planets[0].gameObject.activeSelf);

        Assert.True(systems[0].SolarSystemData.IsOpen);
        Assert.False(systems[1].SolarSystemData.IsOpen);
        Assert.True(systems[1].SolarSystemData.IsCanBuy);
        Assert.False(systems[2].SolarSystemData.IsCanBuy);

        DatabaseManager store = MonoSingleton<DatabaseManager>.Instance;
        List<DBPlanet> kept = store.GetPlanetsList();
        Assert.Equal(3, kept.Count);
        DBPlanet keptBob = store.GetPlanetData(2, 1);
        Assert.Equal("Bob", keptBob.Name);
        Assert.Equal(PlanetType.Opponent, keptBob.PlanetType);
        Assert.True(store.GetPlanetData(1, 0).Captured);
        Assert.Equal(new[] { true, false, false }, store.GetSolarSystemsList().OrderBy(s => s.Id).Select(s => s.IsOpen));
        Assert.Equal(2f, UniverseSystemInfo.CapturedPlanetAmount);

        Assert.False(gm.moveContainer.activeSelf);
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
        entity.TotalR1InStorages = 900;
        float coins = entity.TotalCoins;

        second.SendOpenValidationRequest();
        Step(() => second.SolarSystemData.IsOpen);

        Assert.Equal(0f, entity.TotalR1InStorages);
        Assert.Equal(coins - Converter.ResourceToCredit(100), entity.TotalCoins);
        Assert.True(MonoSingleton<DatabaseManager>.Instance.GetSolarSystemsList().Single(s => s.Id == 1).IsOpen);
        Assert.False(gm._allSolarSystems[2].SolarSystemData.IsCanBuy);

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
        entity.TotalR1InStorages = 1000;
        int cost = DebrisParam.GetDebrisCost(0);

        gm.Show_Hide_Map();
        Tap(gm.debrisPos[0]);
        MovieClip debrisMenu = menu.debrisMenu.getChildByName<MovieClip>("info");
        debrisMenu.getChildByName<MovieClip>("gather").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        Step(() => info.remTime > 0);
        Assert.Equal(DebrisParam.GetDebrisTime(0), info.remTime);
        Assert.Equal(1000f - cost, entity.TotalR1InStorages);
        Assert.Single(entity.TaskQueue._debrisQueue);
        Assert.Equal("inProgress", debrisMenu.currentLabel);

        debrisMenu.getChildByName<MovieClip>("cancel").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        Step(() => info.remTime == 0);
        Assert.Equal(1000f, entity.TotalR1InStorages);
        Assert.Empty(entity.TaskQueue._debrisQueue);
        Assert.True(gm.debrisPos[0].activeSelf);

        float coins = entity.TotalCoins;
        Tap(gm.debrisPos[0]);
        debrisMenu.getChildByName<MovieClip>("gather").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        Step(() => info.remTime > 0);
        EngineHost.FrameSeconds = 5f;
        Step(() => !gm.debrisPos[0].activeSelf);
        Assert.Equal(0, info.remTime);
        Assert.Equal(coins + DebrisParam.GetDebrisReward(0), entity.TotalCoins);
        Assert.Empty(entity.TaskQueue._debrisQueue);
    }

    [Fact]
    public void WormHoleOnTheMapCarriesItsDataIntoTheBattle()
    {
        GameObject hole = gm.wormHolesContainer.currentWormHoles[1];
        WormHoleData data = hole.GetComponent<WormHoleController>().wormHoleData;
        Assert.Null(gm.wormHolesContainer.currentWormHoles[0]);
        Assert.Equal(1, data.wormHoleNumber);
        Assert.True(gm._allSolarSystems[data.placeForHoleNum + 1].SolarSystemData.BlackHole);
        EntityManager.GetInstance().TotalR1InStorages = 1000;
        FleetInfo.InitFleetInfo();
        typeof(FleetInfo).GetField("paramsTables", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Enumerable.Range(0, 6).Select(i => new AllParamForUnit { space = 1 }).ToList());

        gm.Show_Hide_Map();
        Tap(hole);
        MovieClip enter = ((MovieClip)typeof(PlanetMenu3D).GetField("wormHoleMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu)).getChildByName<MovieClip>("enter");
        enter.dispatchEvent(new MouseEvent(MouseEvent.CLICK));

        Assert.Equal(BattleController.BattleType.WormHoleScout, BattleController.battleType);
        Assert.NotSame(data, BattleController.selectedWormHole);
        Assert.Equal(1, BattleController.selectedWormHole.wormHoleNumber);
        Assert.Equal(data.holeName, BattleController.selectedWormHole.holeName);
        Assert.Equal(data.placeForHoleNum, BattleController.selectedWormHole.placeForHoleNum);
    }
}
