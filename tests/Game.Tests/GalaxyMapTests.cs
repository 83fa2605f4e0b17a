/*
 * Each test builds a fresh game. It starts a server serving the edited map and opponent, captures
 * the console (which carries the server's request log) in `server`, reaches the base and opens the
 * map with "click map_button1". `Run` clears the screen buffer and returns only what the given
 * command printed. `Requests` counts logged POST lines for an API, and `Step` runs frames until a
 * condition holds. The tests compare screen text, controller and manager state, request counts and
 * the stored map. `Dispose` closes the database and clears the SQLite pools before deleting the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.PopupMenu;
using Assets.Scripts.PublicEnum;
using DataLayer;
using GlobalMap;
using Host;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// The galaxy map run as a player runs it: the host's input commands on the Base layout, the server stand-in's user data
/// with its map (a 5 s refresh, the player's own planet at 0/2) and its opponent (no cannons: the battle's cannon
/// prefabs are the battle issue's).
/// </summary>
public class GalaxyMapTests : IDisposable
{
    private const int AttackCost = 50, HoleCost = 100; // Converter: 25 and 50 times 2 ^ (the mothership's level 2 - 1)
    /// <summary>
    /// The data folder copied next to the test binaries, which holds the map and opponent JSON
    /// files.
    /// </summary>
    private static readonly string stock = Path.Combine(AppContext.BaseDirectory, "data");
    /// <summary>
    /// `screen` receives the runner's output; `server` receives the console, where the server
    /// writes its request lines.
    /// </summary>
    private readonly StringWriter screen = new StringWriter();
    private readonly StringWriter server = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly string folder = Path.Combine(Path.GetTempPath(), "galaxy-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Commands commands;
    private readonly int port;
    private readonly GMController gm;
    private readonly EntityManager entity;

    public GalaxyMapTests()
    {
        JsonNode opponent = JsonNode.Parse(File.ReadAllText(Path.Combine(stock, "opponent.json")));
        // Eight zero cannon slots replace whatever opponent.json lists.
        opponent["cannonsInSlots"] = new JsonArray(0, 0, 0, 0, 0, 0, 0, 0);
        port = StartTests.StartServer("map", Map(null).ToJsonString(), "opponent", opponent.ToJsonString());
        // Wrapped with `Synchronized` because the server writes from its own threads while the
        // test reads.
        Console.SetOut(TextWriter.Synchronized(server));
        commands = new Commands(screen);
        StartTests.StartToBase(port, folder, commands, true);
        gm = GMController.instanse;
        entity = EntityManager.GetInstance();
        // These frames let the base finish loading before the map button is clicked.
        Run("frames 150");
        Run("click map_button1");
    }

    /// <summary>
    /// Removes the first planet whose inhabitantName equals `without`. With null it removes the
    /// first planet whose name is absent or null; if none matches, `FirstOrDefault` gives null and
    /// the removal finds nothing.
    /// </summary>
    private static JsonNode Map(string without)
    {
        JsonNode map = JsonNode.Parse(File.ReadAllText(Path.Combine(stock, "map.json")));
        map["nearestMapUpdateIntervalSeconds"] = 5;
        // The planet at index 2 of "userMap" is made the player's own.
        map["userMap"][2]["planetTypeInt"] = (int)PlanetType.Player;
        JsonArray planets = map["userMap"].AsArray();
        planets.Remove(planets.FirstOrDefault(p => (string)p["inhabitantName"] == without));
        return map;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        MonoSingleton<DatabaseManager>.Instance.Close();
        EngineHost.Reset();
        // Clearing the pools releases pooled connections that would otherwise keep the database
        // file open when the folder is deleted.
        SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    private string Run(string line)
    {
        // Clearing first means the returned text is only this command's output.
        screen.GetStringBuilder().Clear();
        commands.Run(line);
        return screen.ToString();
    }

    private int Requests(string api)
    {
        // A prefix match, so each logged POST to that API counts once, whatever follows the path.
        return server.ToString().Split('\n').Count(line => line.StartsWith("POST /UniverseRush_Flax/rest/" + api));
    }

    /// <summary>
    /// Tries at most 600 frames with a 2 ms sleep each, giving network threads real time. The final
    /// assert fails the test if the condition never became true.
    /// </summary>
    private static void Step(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done());
    }

    private GMPlanetController Planet(int system, int planet)
    {
        return gm._allSolarSystems[system].planets[planet];
    }

    [Fact]
    public void MapButtonShowsTheMapItRefreshesAndTheStoreKeepsItAcrossARestart()
    {
        Assert.True(gm.moveContainer.activeSelf);
        Assert.Contains("journal_btn [show]", Run("screen"));
        Assert.Equal("Warlord", Planet(2, 0).PlanetData.Name);
        // Waits for at least one map refresh request, which the 5 s refresh interval set in `Map`
        // makes happen.
        Step(() => Requests("map/getMapChanges") > 0);
        Run("click map_button1");
        Assert.False(gm.moveContainer.activeSelf);
        Assert.DoesNotContain("journal_btn", Run("screen"));

        // The new server's map leaves out "Warlord". Closing the database and starting again
        // without the last flag checks that Warlord still appears and the store still holds 7
        // planets, so the map is kept in the store across the restart.
        StartTests.StartServer("map", Map("Warlord").ToJsonString());
        MonoSingleton<DatabaseManager>.Instance.Close();
        StartTests.StartToBase(port, folder, commands);
        Assert.Equal("Warlord", GMController.instanse._allSolarSystems[2].planets[0].PlanetData.Name);
        Assert.Equal(7, MonoSingleton<DatabaseManager>.Instance.GetPlanetsList().Count);
    }

    [Fact]
    public void ScanningAClosedSystemOpensItForItsPriceAndAShortfallOpensTheResourcePopup()
    {
        GMSolarSystemController closed = gm._allSolarSystems[2];
        // One metal below the price: buying opens the resource popup and sends no request.
        entity.TotalR1InStorages = closed.SolarSystemData.Price - 1;
        Run("tap System2");
        Assert.Contains("price \"" + closed.SolarSystemData.Price + "\"", Run("screen"));
        Run("click buy_button/buyButton");
        Assert.True(PopupMenu.menuOpen);
        Assert.Equal(0, Requests("map/investigateSystem"));

        // With the price plus 100, opening the system takes the price and leaves exactly 100.
        entity.TotalR1InStorages = closed.SolarSystemData.Price + 100;
        Run("tap System2");
        Run("click buy_button/buyButton");
        Step(() => closed.SolarSystemData.IsOpen);
        Assert.Equal(100f, entity.TotalR1InStorages);
        Assert.Equal(1, Requests("map/investigateSystem"));
        // The open flag must also be written to the stored system row, not only set in memory.
        Assert.True(MonoSingleton<DatabaseManager>.Instance.GetSolarSystemsList().Single(s => s.Id == 2).IsOpen);
    }

    [Fact]
    public void PlanetMenuShowsWhatThePlanetsTypeShows()
    {
        Run("tap Planet2");
        Assert.Contains("opponent [main]", Run("screen"));
        Assert.Contains("attack [hide]", Run("screen"));
        Run("tap Planet0");
        Assert.Contains("opponent [NPC]", Run("screen"));
        Assert.Contains("player \"PIRATES\"\n    level \"1\"", Run("screen"));
        Assert.Contains("attackCost \"50\"", Run("screen"));
        Run("tap Planet3");
        // Screen lines are indented by nesting depth, so the expected text includes newlines and
        // indentation.
        Assert.Contains("player \"RAIDER\"\n    level \"3\"\n    find [hide]", Run("screen"));
        Run("tap Planet5");
        Assert.Contains("player \"NOMAD\"\n    level \"4\"\n    find [idle]", Run("screen"));
        Assert.Contains("scoutButton [show]", Run("screen"));
    }

    [Fact]
    public void ScoutShowsTheOpponentsBaseAndAttackPaysItsCost()
    {
        Run("tap Planet3");
        Run("click planet_menu/scoutButton");
        // The scout is asynchronous; the battle flag is set only after the opponent's info has
        // arrived.
        Step(() => UniverseSystemInfo.openBattle);
        Assert.Equal(BattleController.BattleType.Scout, BattleController.battleType);
        Assert.Equal("Raider", BattleController.selectedForActionsPlanet.Name);
        Assert.Equal(4, BattleController.GetInstance().waveDefender.Count);
        Assert.Contains("enemy [Opponent]\n  level \"3\"\n  player \"RAIDER\"", Run("screen"));
        Assert.False(gm.moveContainer.activeSelf);

        Run("click map_button");
        Assert.True(gm.moveContainer.activeSelf);
        float metal = entity.TotalR1InStorages;
        Run("tap Planet3");
        Run("click planet_menu/attack");
        Step(() => UniverseSystemInfo.openBattle);
        Assert.Equal(BattleController.BattleType.Attack, BattleController.battleType);
        Assert.Equal(metal - AttackCost, entity.TotalR1InStorages);
        // Two requests in all: one for the scout and one for the attack.
        Assert.Equal(2, Requests("map/getOpponentInfo"));
    }

    [Fact]
    public void AttackWithNoFleetOrTooLittleMetalSendsNothing()
    {
        Run("tap Planet3");
        // One below the attack cost opens the resource popup.
        entity.TotalR1InStorages = AttackCost - 1;
        Run("click planet_menu/attack");
        Assert.True(PopupMenu.menuOpen);
        // `ToList` copies the keys so the dictionary can be changed inside the loop.
        foreach (ShipType type in UniverseSystemInfo.Ships.Keys.ToList())
        {
            UniverseSystemInfo.Ships[type] = 0;
        }
        Run("click planet_menu/attack");
        Assert.Contains("noFleet [show]", Run("screen"));
        Run("frames 30");
        // Neither click may send an opponent info request, even after 30 more frames.
        Assert.Equal(0, Requests("map/getOpponentInfo"));
    }

    [Fact]
    public void FindNewOpponentReplacesThePlanetsOpponentFromTheAnswer()
    {
        Run("tap Planet5");
        Run("click planet_menu/opponent/find");
        Step(() => Planet(1, 2).PlanetData.Name == "Raider");
        Assert.Equal(3, MonoSingleton<DatabaseManager>.Instance.GetPlanetData(2, 1).Level);
        Assert.Equal(1, Requests("map/changeOpponent"));
        // The planet menu closes once the new opponent has been applied.
        Assert.DoesNotContain("planet_menu", Run("screen"));
    }

    [Fact]
    public void DebrisFieldWithTooLittleMetalOffersNoGathering()
    {
        Run("tap Debris0");
        Run("click debris_menu/info/cancel");
        // Cancelling the debris info and waiting until its remaining time is 0 leaves the field
        // ready for gathering.
        Step(() => gm.debrisPos[0].GetComponent<GMDebrisController>().info.remTime == 0);
        entity.TotalR1InStorages = 0;
        Run("tap Debris0");
        // With no metal the info panel shows "noRes", and clicking gather sends nothing and queues
        // nothing.
        Assert.Contains("info [noRes]", Run("screen"));
        Run("click debris_menu/info/gather");
        Run("frames 10");
        Assert.Equal(0, Requests("map/gatherDebrisField"));
        Assert.Empty(entity.TaskQueue._debrisQueue);
    }

    [Fact]
    public void EnteringAWormHoleOpensTheBattleAgainstItsOpponent()
    {
        WormHoleData hole = gm.wormHolesContainer.currentWormHoles[0].GetComponent<WormHoleController>().wormHoleData;
        float metal = entity.TotalR1InStorages;
        Run("tap WormHole(Clone)");
        Run("click hole_menu/enter");
        Step(() => UniverseSystemInfo.openBattle);
        Assert.Equal(BattleController.BattleType.WormHoleScout, BattleController.battleType);
        Assert.Equal(hole.holeName, BattleController.selectedForActionsPlanet.Name);
        Assert.Equal(4, BattleController.GetInstance().waveDefender.Count);
        Assert.Equal(metal - HoleCost, entity.TotalR1InStorages);
        // The panel shows the integer part of the metal left after paying the 100 to enter the
        // hole.
        Assert.Equal((int)metal - HoleCost, BuildingTests.Shown("Metall"));
        Assert.Equal(1, Requests("map/EnterHole"));
    }

    [Fact]
    public void JournalCentresOnTheEventsPlanetAndPaysTheDefenceReward()
    {
        Run("click journal_btn");
        // The first journal entry shows a successful defence at one hour ago.
        Assert.Contains("position1 [show]\n    event [defenceSuccess]\n      time \"1Interface/hours 0Interface/minutes\"", Run("screen"));
        Run("click journal/position1");
        // The third argument is the precision: the x positions must agree to 3 decimal places.
        Assert.Equal(Planet(1, 0).transform.position.x, gm.transform.position.x, 3);
        float coins = entity.TotalCoins;
        Run("click planet_menu_journal/info/credits");
        // The defence reward is 2 credits, and the flag is also saved to the single baseEvents_
        // file in the save folder.
        Step(() => entity.TotalCoins == coins + 2);
        Assert.True(UniverseSystemInfo.mapOpponentEvents[0].rewardCollected);
        Assert.Contains("\"rewardCollected\":true", File.ReadAllText(Directory.GetFiles(folder, "baseEvents_*").Single()));
        Assert.Equal(1, Requests("map/claimDefenceReward"));
    }
}
