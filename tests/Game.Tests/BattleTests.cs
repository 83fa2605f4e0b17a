/*
 * Plays battles through the game's text commands: a Commands object runs each line and writes to a
 * StringWriter, so a test reads the printed display list and the request bodies kept in
 * GameServer.Server.Received by route. Before its test body, each instance takes a port from
 * StartTests.StartServer and builds a base in its own temporary folder. It then runs 150 frames, a
 * click on map_button1 and 30 more frames. Dispose tears that setup down again. Until polls a
 * condition between ten-frame steps, and most tests end by asserting that EngineHost.Exceptions is
 * empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.PublicEnum;
using GlobalMap;
using Host;
using UnityEngine;
using Xunit;

public class BattleTests : IDisposable
{
    private readonly int port = StartTests.StartServer();
    /// <summary>
    /// A fresh GUID per instance gives each test its own folder, which Dispose deletes recursively.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "battle-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly Commands commands;

    public BattleTests()
    {
        commands = new Commands(output);
        StartTests.StartToBase(port, folder, commands, true);
        // Clearing here leaves in Received only routes that arrive after StartToBase returns, so a
        // test's ContainsKey checks are not met by earlier requests.
        GameServer.Server.Received.Clear();
        Run("frames 150", "click map_button1", "frames 30");
    }

    public void Dispose()
    {
        MonoSingleton<DataLayer.DatabaseManager>.Instance.Close();
        EngineHost.Reset();
        // The Sqlite pools are cleared before the recursive delete, as a pooled connection can
        // hold a file open and make the delete fail.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    private static BattleController Battle
    {
        get { return BattleController.GetInstance(); }
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    private void Until(Func<bool> done)
    {
        // Checks before each ten-frame step for at most 200 steps, 2000 frames, then asserts once
        // more, so a condition never met fails here instead of looping forever.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Run("frames 10");
        }
        Assert.True(done());
    }

    private string Screen()
    {
        // The writer is shared with every command, so it is emptied first and the result holds
        // only what this screen command printed.
        output.GetStringBuilder().Clear();
        Run("screen");
        return output.ToString();
    }

    private static JsonNode Report(string route)
    {
        return JsonNode.Parse(GameServer.Server.Received[route]);
    }

    private void Scout()
    {
        Run("tap Planet0", "click planet_menu/scoutButton");
        Until(() => BattleController.battleType == BattleController.BattleType.Scout && Screen().Contains("to_battle_btn"));
    }

    /// <summary>
    /// Holds the first ship's button for the frames given, adds the first captain and deploys the wave.
    /// </summary>
    private void Deploy(int hold)
    {
        // A TextField prints as its name, a space and its quoted text, and hidden objects are not
        // printed, so this waits until a shown text field whose name ends in space appears.
        Until(() => Screen().Contains("space \""));
        Run("press MainBattle/n1", "frames " + hold, "release MainBattle/n1", "press MainBattle/n7", "release MainBattle/n7", "click deploy_btn");
    }

    private void ToResults(string label)
    {
        // A MovieClip prints as its name with its current label in brackets, so this waits for
        // results_window to reach that label.
        Until(() => Screen().Contains("results_window [" + label + "]"));
    }

    [Fact]
    public void ScoutShowsTheDefenceWithItsInfoCardsTotemIncludedAndTheMapButtonGoesBack()
    {
        string opponent = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "opponent.json"));
        // The copy served under opponent has "totem": 0 turned into "totem": 1, so the scouted
        // defence includes the totem tapped below.
        StartTests.StartServer("opponent", opponent.Replace("\"totem\": 0", "\"totem\": 1"));
        Scout();
        Assert.Equal(2, Battle.unitControllsDefender.OfType<SimpleCannon>().Count());
        Assert.Equal(4, Battle.waveDefender.Count);
        Assert.Contains("attackCost \"50\"", Screen());
        // Two spaces mark each depth of the dump and the match starts right after a line break, so
        // this pins scout_fleet as a direct child of the stage, with n1, unitAmount and amount one
        // level deeper each, and amount showing the Light1 ship count.
        Assert.Contains("scout_fleet [show]\n  n1 [show]\n    unitAmount [show]\n      amount \"" + UniverseSystemInfo.Ships[ShipType.Light1] + "\"", Screen());
        Assert.Contains("cap1 [show]\n    unitAmount [show]\n      amount \"" + AdaptersManager.Instance().InitialInfo.userBoosts.att[0] + "\"", Screen());

        // Unity names instantiated copies with a (Clone) suffix, so tap picks the scene objects by
        // those names, and each tap must open its info window at the start label.
        Run("tap Cannon1(Clone)", "frames 5");
        Assert.Contains("cannon_info [start]", Screen());
        Run("tap HangarBattleNPC(Clone)", "frames 5");
        Assert.Contains("hangar_info [start]", Screen());
        Run("tap BattleTotemKinetic(Clone)", "frames 5");
        Assert.Contains("shield_info [start]", Screen());

        Run("click map_button", "frames 30");
        Assert.True(GMController.instanse.moveContainer.activeSelf);
        Assert.False(Battle.menu.battleCamera.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AttackSendsTheStatsThenAWaveWithItsCaptainAndASpellCastByATap()
    {
        Scout();
        Run("click to_battle_btn");
        Until(() => GameServer.Server.Received.ContainsKey("fleet/insertNewValues"));
        Assert.Equal(6, Report("fleet/insertNewValues")["ships"].AsArray().Count);
        Deploy(45);
        Until(() => GameServer.Server.Received.ContainsKey("fleet/activateBoost"));
        Assert.True(GameServer.Server.Received.ContainsKey("fleet/startBattle"));
        Assert.Equal(BattleController.BattleType.Attack, BattleController.battleType);
        // The wave sent to the server holds only Light1 ships, one per unit of armyCurrentCost: a
        // cost of 5 after the 45-frame hold means five Light1 entries.
        Assert.Equal(Enumerable.Repeat(ShipType.Light1, Battle.armyCurrentCost), Battle.waveForServer[0].ships);
        Assert.Equal(CapitanType.Captain1, (CapitanType)Battle.captainsForServ.Single().captain);
        Assert.Contains(Battle.unitControllsAttacker, unit => unit.shipID == -100);

        Run("frames 240", "click spell_bar/Damage", "tap Cannon2(Clone)", "frames 5");
        Assert.Equal(SpellType.Damage, Battle.spellList.Single().spellType);
        Assert.Equal(602, Battle.spellList.Single().targetNumber);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALaterWaveComesThroughTheReopenedPortalWithItsMana()
    {
        Run("tap Planet0", "click planet_menu/attack");
        Deploy(25);
        // The second wave is deployed only after deploy_btn shows its end label.
        Until(() => Screen().Contains("deploy_btn [end]"));
        int mana = Battle.currentManaAmount;
        Run("click deploy_btn", "press MainBattle/n1", "frames 20", "release MainBattle/n1", "click deploy_btn", "frames 5");
        Assert.Equal(2, Battle.currentWaveNumber);
        Assert.Equal(2, Battle.waveForServer.Count);
        Assert.True(Battle.currentManaAmount > mana);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheBattleEndsInTheReportTheResultsAndTheShipsAndRatingTheyLeave()
    {
        // Ship and rating counts are read before the battle so the changes after going back can be
        // checked against the report.
        int ships = UniverseSystemInfo.Ships[ShipType.Light1];
        int rating = UniverseSystemInfo.rate;
        Run("tap Planet0", "click planet_menu/attack");
        Deploy(45);
        ToResults("start");

        JsonNode report = Report("fleet/simulateBattle");
        Assert.True((bool)report["win"]);
        int sent = report["waveList"][0]["ships"].AsArray().Count;
        Assert.Equal(Battle.waveForServer[0].ships.Count, sent);
        Assert.Equal(0, (int)report["retreatTimeStamp"]);
        Assert.Single(report["captains"].AsArray());
        Assert.False(BattleController.wasErrorInBattle);

        Run("click results_window/backBtn", "frames 30");
        // Ships sent in the first wave leave the stock: with 20 Light1 before and 6 in the report,
        // 14 remain.
        Assert.Equal(ships - sent, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal(rating + BattleController.battleRewards.winRating, UniverseSystemInfo.rate);
        Assert.True(GMController.instanse.moveContainer.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABattleWhoseReportCannotBeSentEndsInTheFailurePopup()
    {
        Run("tap Planet0", "click planet_menu/attack");
        Deploy(45);
        Until(() => Battle.unitControllsAttacker.Count > 0);
        // Once attacker units exist, serverIP moves to another port from StartTests.FreePort, so
        // the report sent at the battle's end does not reach the test server and the failure popup
        // is expected.
        UniverseSystemInfo.serverIP = "127.0.0.1:" + StartTests.FreePort();
        Until(() => Screen().Contains("bad_result_header"));
        Assert.True(BattleController.wasErrorInBattle);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWonWormholeClaimsTheChosenReward()
    {
        Run("tap WormHole(Clone)", "click hole_menu/enter");
        Until(() => BattleController.battleType == BattleController.BattleType.WormHoleScout && Screen().Contains("to_battle_btn"));
        // n2 is held for 60 frames before the usual Deploy, which holds n1 and adds a captain.
        Run("click to_battle_btn", "frames 30", "press MainBattle/n2", "frames 60", "release MainBattle/n2");
        Deploy(60);
        Until(() => Screen().Contains("hole_results_window [start]"));
        Assert.True((bool)Report("fleet/simulateWormholeBattle")["win"]);
        Assert.Equal(BattleController.selectedWormHole.wormHoleNumber, (int)Report("fleet/simulateWormholeBattle")["planetNumber"]);

        // Pressing the trophy picks the reward before backBtn, and the claim request is then
        // awaited.
        Run("press hole_results_window/holeTrophy/siTrophy", "click hole_results_window/backBtn");
        Until(() => GameServer.Server.Received.ContainsKey("map/claimWormholeReward"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RetreatBeforeTheFirstWaveGoesBackAndDuringTheBattleLosesAtItsTime()
    {
        Scout();
        // Retreating before any wave is deployed returns to the map without a battle report being
        // sent.
        Run("click to_battle_btn", "frames 30", "click retreat_btn", "frames 30");
        Assert.True(GMController.instanse.moveContainer.activeSelf);
        Assert.False(GameServer.Server.Received.ContainsKey("fleet/simulateBattle"));

        Run("tap Planet0", "click planet_menu/attack");
        Deploy(30);
        Run("frames 90", "click retreat_btn");
        // A retreat mid-battle shows the results at start2 rather than start, with the report
        // marked as a loss.
        ToResults("start2");
        JsonNode report = Report("fleet/simulateBattle");
        Assert.False((bool)report["win"]);
        Assert.InRange((int)report["retreatTimeStamp"], 1, 5000);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AJournalReplayPlaysTheRecordedWaveSpellCaptainAndRetreatThenGoesBack()
    {
        Run("click journal_btn", "click journal/position2", "click planet_menu_journal/info/replay");
        Until(() => BattleController.battleType == BattleController.BattleType.Replay && Battle.unitControllsAttacker.Count > 0);
        Assert.Equal(new[] { ShipType.Light1, ShipType.Light1, ShipType.Light1, ShipType.Light2 }, Battle.battleReplayLog.clientBattleRequest.waveList[0].ships);
        Until(() => Battle.unitControllsAttacker.Any(unit => unit.shipID == -100));
        Assert.Equal(601, Battle.spellList.Single().targetNumber);
        long last = 0;
        // The assignment keeps the highest timeStamp seen at any check, so the peak the replay
        // reached survives even if the value changes once the map is shown again.
        Until(() => (last = Math.Max(last, Battle.timeStamp)) > 0 && GMController.instanse.moveContainer.activeSelf);
        Assert.InRange(last, 3700, 4000);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RevengeFromTheJournalScoutsThenAttacksAndReportsARevengeBattle()
    {
        Run("click journal_btn", "click journal/position2", "click planet_menu_journal/info/revengeButton");
        Until(() => BattleController.battleType == BattleController.BattleType.RevengeScout && Screen().Contains("to_battle_btn"));
        Assert.Equal(1500 - 100, BuildingTests.Shown("Metall")); // a revenge costs what a hole does: 100 at mothership level 2
        Run("click to_battle_btn");
        Until(() => BattleController.battleType == BattleController.BattleType.RevengeAttack);
        Deploy(45);
        Until(() => GameServer.Server.Received.ContainsKey("fleet/simulateRevengeBattle"));
        Assert.Equal(Battle.waveForServer[0].ships.Count, Report("fleet/simulateRevengeBattle")["waveList"][0]["ships"].AsArray().Count);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnAttackWithoutShipsIsRefusedAndAWaveStopsAtThePortalsCapacity()
    {
        Scout();
        int ships = UniverseSystemInfo.Ships[ShipType.Light1];
        // The keys are copied first so the loop does not enumerate the collection it writes to.
        foreach (ShipType type in UniverseSystemInfo.Ships.Keys.ToArray())
        {
            UniverseSystemInfo.Ships[type] = 0;
        }
        Run("click to_battle_btn");
        Assert.Contains("noFleet [show]", Screen());
        Assert.NotEqual(BattleController.BattleType.Attack, BattleController.battleType);

        UniverseSystemInfo.Ships[ShipType.Light1] = ships;
        Run("click to_battle_btn");
        Until(() => Screen().Contains("deploy_btn"));
        Run("press MainBattle/n1", "frames 150", "release MainBattle/n1");
        Assert.Equal(UniverseSystemInfo.portalFleetCapacity, Battle.armyCurrentCost);
        Assert.Contains("blinkRed [show]", Screen());
    }
}
