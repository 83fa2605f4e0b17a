/*
 * UI tests that drive the shop, achievements and leaderboards through text commands such as click,
 * tap and frames, after booting against a local server seeded from data/user.json. Every test
 * calls Start first: it applies an optional JSON edit, starts the server, boots to the base, runs
 * 120 frames and then sends Console output to log. Assertions then search log for the request
 * paths the client prints. Dispose restores Console, resets the engine and deletes the folder.
 * Shop and Clip find display objects by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Host;
using MyClasses;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Console.Out is kept so Dispose can restore it after Start redirected it.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly Commands commands = new Commands(TextWriter.Null);

    /// <summary>
    /// Boots to the base on the server stand-in's user.json changed by the given edit, and runs on until the shop button is in.
    /// </summary>
    private void Start(Action<JsonNode> edit = null)
    {
        JsonNode user = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "user.json")));
        edit?.Invoke(user);
        int port = StartTests.StartServer("user", user.ToJsonString());
        StartTests.StartToBase(port, folder, commands, true);
        commands.Run("frames 120");
        // Redirecting only after boot leaves log holding just what the test itself triggers.
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    /// <summary>
    /// Returns null once the shop clip is gone from the stage, which tests use to assert that it
    /// closed.
    /// </summary>
    private static MovieClip Shop()
    {
        Stage stage = QuickMenuHandlerScript.quickMenu.stage;
        return Enumerable.Range(0, stage.numChildren).Select(stage.getChildAt).OfType<MovieClip>().FirstOrDefault(clip => clip.name == "Buildingmenu");
    }

    /// <summary>
    /// Walks a slash-separated path one child name at a time. The final cast is needed because
    /// parent is typed as a container.
    /// </summary>
    private static MovieClip Clip(DisplayObjectContainer parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            parent = parent.getChildByName<MovieClip>(name);
        }
        return (MovieClip)parent;
    }

    private static EntityManager Entity
    {
        get { return EntityManager.GetInstance(); }
    }

    [Fact]
    public void TheShopOpensOnItsButtonAndClosesOnBackToItsTabsAndOnATapOutside()
    {
        Start();
        Run("click shopButton", "frames 30");
        // endDefault is the open tab list. Going back from the buildings tab returns to it, and a
        // tap at 10,10 outside the shop closes it.
        Assert.Equal("endDefault", Shop().currentLabel);

        Run("click Buildingmenu/buildings", "frames 30", "click Buildingmenu/backBtn", "frames 30");
        Assert.Equal("endDefault", Shop().currentLabel);

        Run("tap 10 10", "frames 30");
        Assert.Null(Shop());
        Assert.Contains("achieve_button [end]", QuickMenuHandlerScript.quickMenu.stage.DumpDisplayList());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnUnbuiltBuildingIsBuyableWithItsPriceAndFliesTheCameraToItsBuildMenu()
    {
        // With warfareCenterLevel 0 the building is unbuilt, so its icon is idle with a price
        // shown, while ShipYard is restricted.
        Start(user => user["buildingsLevelAdapter"]["warfareCenterLevel"] = 0);
        Run("click shopButton", "frames 30", "click Buildingmenu/buildings", "frames 30");
        MovieClip shop = Shop();
        Assert.Equal("idle", Clip(shop, "WarfareCenter/iconContainer").currentLabel);
        Assert.NotEqual("", Clip(shop, "WarfareCenter/price1").getChildByName<TextField>("price").text);
        Assert.Equal("restricted", Clip(shop, "ShipYard/iconContainer").currentLabel);

        // Buying closes the shop and, after 90 frames, the main menu controls the WarfareCenter
        // and shows its build menu.
        Run("click Buildingmenu/WarfareCenter/iconContainer", "frames 90");
        Assert.Null(Shop());
        MainMovieClipBehaviour menu = QuickMenuHandlerScript.quickMenu.mainMenu;
        Assert.Contains("WarfareCenter", menu.controll.name);
        Assert.Contains("Spell_factory_name", QuickMenuHandlerScript.quickMenu.stage.DumpDisplayList());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABoostIsBoughtForTokensAndAnEngineerForCredits()
    {
        Start(user => user["userResources"]["coins"] = 5000);
        Run("click shopButton", "frames 30", "click Buildingmenu/boosts", "frames 30", "click Buildingmenu/boost1/iconContainer", "frames 30");
        Assert.Contains("fleet/buyBoost", log.ToString());
        Assert.Equal(2, AdaptersManager.Instance().InitialInfo.userBoosts.def[0]);
        Assert.Equal(0, Entity.TotalToken);
        Assert.Equal("(2)", Clip(Shop(), "boost1/iconContainer").getChildByName<TextField>("amount").text);

        // With 5000 coins the engineer raises workers from 2 to 3 and leaves 4000, so it costs
        // 1000 credits here.
        Run("click Buildingmenu/Engineer/iconContainer", "frames 30");
        Assert.Equal(3, AdaptersManager.Instance().InitialInfo.userResources.workers);
        Assert.Equal(4000, Entity.TotalCoins);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TooFewTokensOrCreditsBuyNothingAndAnEngineerShowsThePopupForCredits()
    {
        // With no tokens the boost icon is restricted. Neither purchase sends a request or changes
        // the boost, worker or coin counts, and the engineer opens MainPopup.
        Start(user => user["userResources"]["tokens"] = 0);
        Run("click shopButton", "frames 30", "click Buildingmenu/boosts", "frames 30", "click Buildingmenu/boost1/iconContainer", "frames 30");
        Assert.Equal("restricted", Clip(Shop(), "boost1/iconContainer").currentLabel);

        Run("click Buildingmenu/Engineer/iconContainer", "frames 30");
        Assert.DoesNotContain("buyBoost", log.ToString());
        Assert.DoesNotContain("buyEngineer", log.ToString());
        Assert.Equal(1, AdaptersManager.Instance().InitialInfo.userBoosts.def[0]);
        Assert.Equal(2, AdaptersManager.Instance().InitialInfo.userResources.workers);
        Assert.Equal(50, Entity.TotalCoins);
        Assert.Contains("MainPopup", QuickMenuHandlerScript.quickMenu.stage.DumpDisplayList());
    }

    [Fact]
    public void AResourcePackAddsItsShareOrFillsTheStorageForTheShownPrice()
    {
        // Starts with 1234 metal, 1777 coins and metal storage level 2. Pack 1 shows price 1 and
        // adds 500, giving 1734 metal and 1776 coins.
        Start(user =>
        {
            user["userResources"]["met"] = 1234;
            user["userResources"]["coins"] = 1777;
            user["buildingsLevelAdapter"]["metallStorageLevel"] = 2;
        });
        Run("click shopButton", "frames 30", "click Buildingmenu/resources", "frames 30");
        Assert.Equal("1", Clip(Shop(), "res1pack1").getChildByName<TextField>("price").text);
        Run("click Buildingmenu/res1pack1", "frames 30");
        Assert.Contains("common/fillStorages", log.ToString());
        Assert.Equal(1734, (int)Entity.TotalR1InStorages);
        Assert.Equal(1776, Entity.TotalCoins);

        // Pack 3 fills metal storage to 5000 for its shown price, and the resources panel shows
        // the formatted 5000.
        int price = int.Parse(Clip(Shop(), "res1pack3").getChildByName<TextField>("price").text);
        Run("click Buildingmenu/res1pack3", "frames 30");
        Assert.Equal(5000, (int)Entity.TotalR1InStorages);
        Assert.Equal(1777 - price, Entity.TotalCoins);
        Assert.Equal(Converter.resourseFormat(5000), Clip(QuickMenuHandlerScript.quickMenu.resources, "Metall").getChildByName<TextField>("resourceAmount").text);
    }

    [Fact]
    public void ACreditPackIsAnsweredUnpaidAndTheTabShowsServerDownWithoutThePayServer()
    {
        Start();
        GoogleIAB store = GoogleIAB.Instance();
        // Twelve products are configured, and the store is answered unpaid, so coins stay 50 and
        // the shop closes.
        Assert.Equal(12, store.productIds.Count);
        Assert.Contains("/validatePurchase/1001/", store.validationUrl);

        Run("click shopButton", "frames 30", "click Buildingmenu/credits", "frames 30");
        Assert.Contains("checkPurchaseAvailable", log.ToString());
        Assert.Equal("idle", Clip(Shop(), "bonusClip").currentLabel);
        Run("click Buildingmenu/credits1", "frames 30");
        Assert.Equal("space_pack_1", store.lastPurchase);
        Assert.False(store.lastPurchasePaid);
        Assert.Equal(50, Entity.TotalCoins);
        Assert.Null(Shop());

        // Points the pay server at loopback port 1 so the availability check fails and the credits
        // tab shows serverDown.
        UniverseSystemInfo.PayServer = "http://127.0.0.1:1";
        Run("frames 30", "click shopButton", "frames 30", "click Buildingmenu/credits", "frames 30");
        Assert.Equal("serverDown", Shop().currentLabel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnEarnedMissionComesFirstAndItsRewardIsCollected()
    {
        Start();
        Run("click achieve_button", "frames 30");
        MovieClip window = Clip(QuickMenuHandlerScript.quickMenu.stage, "achievements_window");
        // The earned mission is listed first as done, while the second shows progress 12/20.
        Assert.Equal("done", Clip(window, "position1").currentLabel);
        Assert.Equal("12/20", Clip(window, "position2/bar1").getChildByName<TextField>("barText").text);

        Run("click achievements_window/position1/credits", "frames 30");
        Assert.Contains("common/collectAchievementReward/", log.ToString());
        Assert.True(Entity._achievementManager.GetAchievementByType(AchievementType.MetallStorage1).rewardCollected);
        // Collecting adds 5 credits (50 to 55) and sets the row back to inProgress. A second click
        // must not send another POST, so the log holds exactly one.
        Assert.Equal(55, Entity.TotalCoins);
        Assert.Equal("inProgress", Clip(window, "position1").currentLabel);
        Run("click achievements_window/position1/credits", "frames 30");
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("WWW POST") && line.Contains("common/collectAchievementReward/"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheBoardsShowTheRowsWithThePlayersOwnMarked()
    {
        Start();
        Run("click ladder_button", "frames 60");
        MovieClip board = Clip(QuickMenuHandlerScript.quickMenu.stage, "leaderboard");
        // WARLORD tops the rating board, and the player's own row is marked you both in the list
        // and among the neighbors.
        Assert.Equal("WARLORD", Clip(board, "position1").getChildByName<TextField>("playerName").text);
        Assert.Equal("you", Clip(board, "position3").currentLabel);
        Assert.Equal("you", Clip(board, "neighbors/position2").currentLabel);

        // The league board is fetched on demand, with the own row at position2 and a league1
        // badge.
        Run("click leaderboard/leagueLabel", "frames 60");
        Assert.Contains("getLeagueBoard", log.ToString());
        Assert.Equal("you", Clip(board, "position2").currentLabel);
        Assert.Equal("league1", Clip(board, "leagueBadge2").currentLabel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheOwnRowOnTheNextPageHasNoVisitButtonLeftFromTheFirstPage()
    {
        Start();
        // Replaces the leaderboard with 13 rows rated 1000 down to 988 and sets myPosition to 12.
        // The server is then started again with this data, after boot.
        JsonNode server = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "server.json")));
        JsonArray top = new JsonArray();
        for (int i = 0; i < 13; i++)
        {
            top.Add(new JsonObject { ["rat"] = 1000 - i, ["name"] = "Player" + i, ["serv"] = 0, ["league"] = 1 });
        }
        server["leaderBoard"]["top"] = top;
        server["leaderBoard"]["myPosition"] = 12;
        StartTests.StartServer("server", server.ToJsonString());
        // The own row reached on the next page is marked you, and its view button sends no
        // showUserFromRatings request.
        Run("click ladder_button", "frames 60", "click leaderboard/forward", "frames 30", "click leaderboard/position3/view", "frames 60");
        Assert.DoesNotContain("showUserFromRatings", log.ToString());
        Assert.Equal("you", Clip(QuickMenuHandlerScript.quickMenu.stage, "leaderboard/position3").currentLabel);
    }

    private static int Level(string building)
    {
        // Reads the model level of the first building controller whose name contains the given
        // text.
        return BuildManager.buildingObjectControllList.Find(controll => controll.name.Contains(building)).Model.Level;
    }

    [Fact]
    public void ViewingARowVisitsThatPlayersBaseWithItsMenuLockedAndTheBackButtonReturnsHome()
    {
        Start();
        // Viewing the top row loads WARLORD's base in visit mode, where the ShipYard is level 4.
        Run("click ladder_button", "frames 60", "click leaderboard/position1/view", "frames 120");
        Assert.Contains("common/showUserFromRatings/", log.ToString());
        Assert.True(UniverseSystemInfo.visit);
        MovieClip enemy = Clip(QuickMenuHandlerScript.quickMenu.stage, "enemy");
        Assert.Equal("Opponent", enemy.currentLabel);
        Assert.Equal("WARLORD", enemy.getChildByName<TextField>("player").text);
        Assert.Equal(4, Level("ShipYard"));

        // In a visited base the building menu stays at InitUpgradingSpecial after cancel and
        // finish, and no build request is sent.
        Run("tap InteractiveObjects/ShipYard(Clone)/Model/Gol", "frames 90", "click Main/cancelButton", "click Main/finishButton", "frames 30");
        Assert.Equal("InitUpgradingSpecial", Clip(QuickMenuHandlerScript.quickMenu.stage, "Main").currentLabel);
        Assert.DoesNotContain("build/", log.ToString());

        // The map button leaves the visit, and the player's own ShipYard at level 1 and the
        // resources panel come back.
        Run("click map_button", "frames 200");
        Assert.False(UniverseSystemInfo.visit);
        Assert.Equal(1, Level("ShipYard"));
        Assert.Contains("ResourcesPanel", QuickMenuHandlerScript.quickMenu.stage.DumpDisplayList());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ViewingALeagueRowAsksOnlyForThatPlayer()
    {
        Start();
        // A league row loads NOMAD through showUserFromLeagues only, with ShipYard level 2.
        Run("click ladder_button", "frames 60", "click leaderboard/leagueLabel", "frames 60", "click leaderboard/position1/view", "frames 120");
        Assert.DoesNotContain("showUserFromRatings", log.ToString());
        Assert.Contains("common/showUserFromLeagues/", log.ToString());
        Assert.Equal("NOMAD", Clip(QuickMenuHandlerScript.quickMenu.stage, "enemy").getChildByName<TextField>("player").text);
        Assert.Equal(2, Level("ShipYard"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
