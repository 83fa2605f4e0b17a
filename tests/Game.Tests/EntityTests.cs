/*
 * Boots the game against a local test server that serves the fixed user adapter in UserData, then
 * checks that the entity manager, build manager, task queues and static universe info reflect it
 * and stay consistent under later changes. Each instance starts its own server in a field
 * initializer and boots into the base in the constructor, so every fact starts from the same
 * state. Dispose resets the engine host and deletes the per-instance folder. The helpers take
 * expected values from the game's own tables (storage capacity, ship build times) and from text
 * fields on the quick menu's resources clip, so the assertions follow the data rather than fixed
 * numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Host;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using MyClasses;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class EntityTests : IDisposable
{
    /// <summary>
    /// User adapter JSON served as "user". The facts lean on these values: metal storage at level 2
    /// with one MetallStorage upgrade (50 of 100 left), one research of type 4 (120 of 300 left), 4
    /// workers, 900 metal and 3000 crystal, a ship queue of group types 1 and 6 with 20 seconds
    /// left on the first group, defence fleet type 2, cannon 1 in the first slot, and an
    /// achievement already at 1000 progress.
    /// </summary>
    private const string UserData = @"{
        ""buildingsLevelAdapter"": {
            ""buildingsMaxLevels"": { ""crystallCollectorMaxLevel"": 3, ""crystallStorageMaxLevel"": 3, ""metallCollectorMaxLevel"": 3,
                ""metallStorageMaxLevel"": 3, ""researchLabMaxLevel"": 3, ""shipYardMaxLevel"": 3, ""warfareCenterMaxLevel"": 3,
                ""defencePlatformMaxLevel"": 3, ""portalStationMaxLevel"": 3, ""motherShipMaxLevel"": 3, ""hangarMaxLevel"": 3 },
            ""crystallCollectorLevel"": 1, ""crystallStorageLevel"": 1, ""metallCollectorLevel"": 2, ""metallStorageLevel"": 2,
            ""researchLabLevel"": 1, ""shipYardLevel"": 1, ""warfareCenterLevel"": 1, ""defencePlatformLevel"": 1,
            ""portalStationLevel"": 1, ""motherShipLevel"": 2, ""slots"": [1, 1, 1, 1, 1, 1, 1, 1], ""slotMaxLevel"": 3, ""hangarLevel"": 1 },
        ""researchLevelAdapter"": { ""researchesLevels"": [0, 1, 0, 0, 0, 0, 0, 0, 0] },
        ""activeResearchTasks"": { ""activeResearches"": [ { ""researchType"": 4, ""gradeTimeRemaining"": 120, ""gradeTime"": 300 } ] },
        ""activeBuildingsTasks"": { ""structureName"": [""MetallStorage""], ""status"": [1], ""gradeTimeRemaining"": [50], ""gradeTime"": [100] },
        ""userResources"": { ""mineMet"": 40, ""mineCr"": 0, ""mapMet"": 5, ""mapCr"": 0, ""met"": 900, ""cr"": 3000, ""coins"": 25, ""tokens"": 3, ""workers"": 4 },
        ""userShips"": { ""shipsAmount"": [4, 2, 0, 0, 0, 1], ""defenceFleetType"": 2 },
        ""userCannons"": { ""cannonsInSlots"": [1, 0, 0, 0, 0, 0, 0, 0] },
        ""shipActiveTask"": { ""shipBuildQueue"": [ { ""shipsAmount"": 2, ""groupType"": 1 }, { ""shipsAmount"": 1, ""groupType"": 6 } ],
            ""firstGroupRemainingTimeSeconds"": 20 },
        ""achievements"": { ""achievementProgressAdapter"": [
            { ""achievementName"": ""Ark3"", ""progressIdentifier"": 2, ""openStatus"": true, ""rewardCollected"": false, ""cathegory"": 1 },
            { ""achievementName"": ""Defeat1000Pirates"", ""progressIdentifier"": 1000, ""openStatus"": true, ""rewardCollected"": false, ""cathegory"": 0 } ] },
        ""needUpdateMap"": false, ""league"": 1, ""level"": 3, ""expAmount"": 7, ""ratingAmount"": 50, ""inAppId"": ""1"", ""nick"": ""Tester"",
        ""serverTime"": 0, ""planetRestoreEvents"": [], ""opponentEvents"": [], ""wormHoles"": [false], ""loyaltyReward"": false,
        ""userBoosts"": { ""att"": [0, 0], ""def"": [0, 0], ""defBoostEnd"": 0, ""activeDefBoost"": 0 }, ""dayNumber"": 0, ""robot"": false, ""newsId"": """" }";

    /// <summary>
    /// Field initializers run before the constructor, so the port is ready when StartToBase needs
    /// it. xUnit builds a new instance per fact, so each fact gets its own server.
    /// </summary>
    private readonly int port = StartTests.StartServer("user", UserData);

    /// <summary>
    /// A unique folder per instance keeps save data from being shared between facts.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "entity-tests-" + Guid.NewGuid().ToString("N"));
    private readonly MovieClip resources;

    public EntityTests()
    {
        // Command output is discarded. The resources clip is cached only after boot, once the
        // quick menu exists.
        StartTests.StartToBase(port, folder, new Commands(TextWriter.Null), true);
        resources = QuickMenuHandlerScript.quickMenu.resources;
    }

    /// <summary>
    /// A storage's capacity from the game's tables: the level's capacity scaled by the Common3 research bonus.
    /// </summary>
    private static float Capacity(List<PriseAndTime> table, int level, int common3)
    {
        // The product is truncated to int before it is returned as float. For example, capacity
        // 1000 with bonus 115 gives 1150, and 1001 with bonus 115 gives 1151 (1151.15 cut down).
        return (int)(table[level].capacity * AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common3, common3).bonus / 100f);
    }

    public void Dispose()
    {
        // Engine statics are reset before the folder is removed, so the next instance boots from a
        // clean host.
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    private static int ShipTime(ShipType type)
    {
        // The ship table is indexed by the ShipType value minus one, so an enum value of 0 would
        // read index -1 and throw.
        return ((UnitTables)AdaptersManager.Instance().bundle.LoadAsset("Ships", typeof(UnitTables))).param[(int)type - 1].time;
    }

    private static string Shown(MovieClip panel, string clip, string text)
    {
        // Walks from the panel to the named child clip, then to the named TextField inside it, and
        // returns that field's text.
        return panel.getChildByName<MovieClip>(clip).getChildByName<TextField>(text).text;
    }

    [Fact]
    public void UserDataBecomesTheBase()
    {
        EntityManager manager = EntityManager.GetInstance();
        Queue queue = manager.TaskQueue;
        Assert.Empty(EngineHost.Exceptions);

        // There are 14 building controllers and 8 slot controllers, one per entry of slots. The
        // buildings hang under the manager's interactive objects root.
        Assert.Equal(14, BuildManager.buildingObjectControllList.Count);
        Assert.Equal(8, BuildManager.slotObjectControllList.Count);
        Assert.Same(BuildManager.buildingObjectControllList[0].transform.parent.gameObject, manager.InteractiveObjectsController);
        AbstractEconomicsObjectModel storage = BuildManager.buildingObjectControllList.OfType<Storage1Controller>().Single().Model;
        Assert.Equal(2, storage.Level);
        Assert.Equal(State.UPGRADING, storage.state);
        Assert.Equal(2, BuildManager.buildingObjectControllList.OfType<MainShipController>().Single().Model.Level);
        Assert.Equal(2, BuildManager.buildingObjectControllList.OfType<Resource1MapController>().Single().Model.Level);
        Assert.Equal(1, UniverseSystemInfo.researchsLevels[ResearchType.Common2]);
        Assert.Equal(0, UniverseSystemInfo.researchsLevels[ResearchType.Common3]);

        // The upgrade in activeBuildingsTasks becomes the single build node, pointing at the
        // storage model with 50 remaining and 100 total. Research type 4 is expected as Common5,
        // and researchesLevels index 1 is expected as Common2, so the enum name sits one step
        // above the data's zero-based index.
        QueueNode build = Assert.Single(queue._buildQueue);
        Assert.Same(storage, build.NodeObject);
        Assert.Equal(50f, build.Time);
        Assert.Equal(100f, build.AllTime);
        ResearchNode research = Assert.Single(queue._researchQueue);
        Assert.Equal(ResearchType.Common5, research.researchType);
        Assert.Equal(120, research.Time);

        // Crystal storage is at level 1 and metal storage at level 2. The 900 metal is kept as is,
        // while the 3000 crystal is clamped to the level-1 capacity, which the Crystall max field
        // must also show. The gathering flags follow the mine and map amounts: mineMet 40 and
        // mapMet 5 allow gathering, and mineCr 0 does not.
        float r2Capacity = Capacity(ResourceStore2Table.table, 1, 0);
        Assert.Equal(Capacity(ResourceStore1Table.table, 2, 0), manager.TotalR1Capacity);
        Assert.Equal(900f, manager.TotalR1InStorages);
        Assert.Equal(Math.Min(3000f, r2Capacity), manager.TotalR2InStorages);
        Assert.Equal(r2Capacity.ToString(), Shown(resources, "Crystall", "max"));
        Assert.Equal(25f, manager.TotalCoins);
        Assert.Equal(3, manager.TotalToken);
        Assert.True(manager.CanGatherRes1);
        Assert.False(manager.CanGatherRes2);
        Assert.True(manager.CanGatherRes1Map);
        Assert.Equal(3, UniverseSystemInfo.userLevel);
        Assert.Equal(50, UniverseSystemInfo.rate);

        // The first group's first ship becomes firstShipNode with the 20 seconds left. That leaves
        // one ship in each queued group, Light1 then Heavy3 (group types 1 and 6). The total order
        // time still counts both Light1 ships: 2 × Light1 time + Heavy3 time.
        Assert.Equal(ShipType.Light1, queue.firstShipNode.shipType);
        Assert.Equal(20, queue.firstShipNode.Time);
        Assert.Equal(new[] { ShipType.Light1, ShipType.Heavy3 }, queue._buildShipQueue.Select(node => node.shipType));
        Assert.Equal(new[] { 1, 1 }, queue._buildShipQueue.Select(node => node.amount));
        Assert.Equal(2 * ShipTime(ShipType.Light1) + ShipTime(ShipType.Heavy3), queue.allShipOrderTime);
        // Fleet counts come from shipsAmount by position. defenceFleetType 2 selects Light2 for
        // the hangar, and the first slot's 1 becomes Cannon1.
        Assert.Equal(4, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal(1, UniverseSystemInfo.Ships[ShipType.Heavy3]);
        Assert.Equal(ShipType.Light2, UniverseSystemInfo.hangarShipType);
        Assert.Equal(CannonType.Cannon1, ActiveCannon.cannonArray[0]);
        // Achievements are matched by name. Defeat1000Pirates, already at 1000, counts as earned.
        Achievement ark = manager._achievementManager.GetAchievementByType(AchievementType.Ark3);
        Assert.True(ark.Opened);
        Assert.Equal(2, ark.GetCurrentProgress());
        Assert.Equal(1, ark.cathegory);
        Assert.True(manager._achievementManager.GetAchievementByType(AchievementType.Defeat1000Pirates).Earned);

        // The single debris task shares its DebrisInfo instance with the adapter's only debris
        // entry. With the running tasks, only one of four workers stays free, and the engineer
        // counter shows it as free/total.
        DebrisInfo field = Assert.Single(queue._debrisQueue).DebrisInfo;
        Assert.Same(AdaptersManager.Instance().Debris.debrisInfo.Single(), field);
        Assert.Equal(1, manager.GetFreeWorkersAmount());
        Assert.Equal("1/4", Shown(resources, "engineer", "engAmount"));
    }

    [Fact]
    public void StoresClampWorkersFollowTasksAndResearchRescalesBuildings()
    {
        EntityManager manager = EntityManager.GetInstance();

        // Storage totals clamp when set. Adding a full capacity to 900 stops at the capacity, and
        // removing twice the capacity stops at zero rather than going negative.
        float capacity = manager.TotalR1Capacity;
        manager.TotalR1InStorages += capacity;
        Assert.Equal(capacity, manager.TotalR1InStorages);
        manager.TotalR1InStorages -= 2 * capacity;
        Assert.Equal(0f, manager.TotalR1InStorages);

        // The new debris task takes the last free worker.
        DebrisInfo debris = new DebrisInfo { debrisType = 0, debrisNum = 1, remTime = 30 };
        manager.TaskQueue.AddToDebrisQueue(debris, 30, 30);
        Assert.Equal(0, manager.GetFreeWorkersAmount());

        // Raising Common3 and rebuilding every model rescales the storage capacity by the new
        // research bonus. The storage's level and upgrade state stay untouched.
        UniverseSystemInfo.researchsLevels[ResearchType.Common3] = 1;
        manager.UpdateAllBuildingsModel();
        AbstractEconomicsObjectModel storage = BuildManager.buildingObjectControllList.OfType<Storage1Controller>().Single().Model;
        Assert.Equal(Capacity(ResourceStore1Table.table, 2, 1), manager.TotalR1Capacity);
        Assert.Equal(2, storage.Level);
        Assert.Equal(State.UPGRADING, storage.state);

        // Resuming reloads from the server's user adapter. The building count, the queues and the
        // 900 metal return to the served values, and the ship order time is recomputed to the same
        // total. The debris entry is a fresh object, not the one added above.
        manager.InitAfterResume();
        Assert.Equal(14, BuildManager.buildingObjectControllList.Count);
        Assert.Single(manager.TaskQueue._buildQueue);
        Assert.Single(manager.TaskQueue._researchQueue);
        Assert.Equal(2, manager.TaskQueue._buildShipQueue.Count);
        Assert.Equal(2 * ShipTime(ShipType.Light1) + ShipTime(ShipType.Heavy3), manager.TaskQueue.allShipOrderTime);
        Assert.NotSame(debris, Assert.Single(manager.TaskQueue._debrisQueue).DebrisInfo);
        Assert.Equal(900f, manager.TotalR1InStorages);
    }
}
