/*
 * Exercises the quick menu that opens when a building on the base is tapped. Each test starts the
 * game against a local server serving an edited user.json and reaches the base through `Open`. It
 * then sends click, tap and frames commands through the shared `Commands` and checks the menu's
 * frame labels and text fields, the building model's state and level, the build queue, the
 * resource panel and the request paths the game writes to the console. Console output goes into
 * `log` only once `Open` has navigated to the base, so the log assertions see only what the
 * building tap and later steps caused. xUnit builds a new instance for each test, so each test has
 * its own folder, log and command runner, and `Dispose` undoes the console redirect and the engine
 * state.
 */
using System;
using System.IO;
using Assets.Scripts.PublicEnum;
using Host;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class BuildingTests : IDisposable
{
    /// <summary>
    /// The Guid in "N" format (32 hex digits, no dashes) gives every instance its own save folder,
    /// so tests never read each other's stored data; `Dispose` deletes it recursively.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "building-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Captured when the instance is built, before `Open` redirects the console, so `Dispose` can
    /// put the real writer back even when a test fails midway.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// The runner's own output is thrown away, so `log` holds only what the game itself writes to
    /// the console.
    /// </summary>
    private readonly Commands commands = new Commands(TextWriter.Null);
    /// <summary>
    /// Set by `Open` to the quick menu's "Main" clip; the tests read frame labels and child fields
    /// from it, and it stays null until `Open` has run.
    /// </summary>
    private MovieClip menu;

    /// <summary>
    /// Starts on the server stand-in's user.json with the given (text, replacement) pairs and a third worker (the storage
    /// upgrade and the debris field keep the other two), leaves the overview by its warfare centre icon, then taps the
    /// building's collider; the game's log from then on is kept.
    /// </summary>
    private AbstractEconomicsObjectController Open(string building, params string[] changes)
    {
        // The replacement is plain text and matches only this exact spacing; if the file is
        // formatted differently, nothing changes and no error is raised.
        string user = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "user.json")).Replace("\"workers\": 2", "\"workers\": 3");
        // Items are taken as (find, replace) pairs, and the `i + 1 < changes.Length` bound drops
        // an unpaired last item, so three arguments apply only the first pair. Each pair works on
        // the previous result and replaces every occurrence.
        for (int i = 0; i + 1 < changes.Length; i += 2)
        {
            user = user.Replace(changes[i], changes[i + 1]);
        }
        // `StartServer` is given the edited text under the key "user" and returns the port that
        // `StartToBase` connects to.
        StartTests.StartToBase(StartTests.StartServer("user", user), folder, commands, true);
        commands.Run("frames 30");
        commands.Run("click WarfareCenter");
        commands.Run("frames 90");
        commands.Run("tap BaseScenePart");
        commands.Run("frames 30");
        // The redirect comes after the navigation, so requests made during start-up never reach
        // `log`.
        Console.SetOut(log);
        // The model's child is called either "NotGol" or "Gol", and `??` tries the second path
        // only when the first finds nothing. If neither exists, `model` is null and the next line
        // throws.
        GameObject model = GameObject.Find("InteractiveObjects/" + building + "(Clone)/Model/NotGol") ?? GameObject.Find("InteractiveObjects/" + building + "(Clone)/Model/Gol");
        // The tap goes to the child that was actually found, so the same code works for both child
        // names.
        commands.Run("tap InteractiveObjects/" + building + "(Clone)/Model/" + model.name);
        commands.Run("frames 90");
        // Read only after the 90 frames, once the tap has had time to build the menu on the quick
        // menu's stage.
        menu = QuickMenuHandlerScript.quickMenu.stage.getChildByName<MovieClip>("Main");
        // Going two parents up from the model child (child → "Model" → "building(Clone)") reaches
        // the object that carries the controller.
        return model.transform.parent.parent.GetComponent<AbstractEconomicsObjectController>();
    }

    /// <summary>
    /// Runs each command line in the given order through the same runner that `Open` used.
    /// </summary>
    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    /// <summary>
    /// Reads the number from a resource's "resourceAmount" field on the quick menu panel.
    /// `int.Parse` throws if the text is not a plain integer. The method is internal static so that
    /// `GalaxyMapTests` can use it too.
    /// </summary>
    internal static int Shown(string resource)
    {
        return int.Parse(QuickMenuHandlerScript.quickMenu.resources.getChildByName<MovieClip>(resource).getChildByName<TextField>("resourceAmount").text);
    }

    /// <summary>
    /// Fetched again on every access rather than cached, so it always returns the instance that
    /// exists after the current start.
    /// </summary>
    private static EntityManager Entities
    {
        get { return EntityManager.GetInstance(); }
    }

    /// <summary>
    /// Restores the console before resetting the engine, so teardown output goes to the real
    /// console. The recursive delete then removes the saved data together with the folder.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void TappingABuildingOpensItsMenuWithNameAndLevelAndTappingOutsideClosesIt()
    {
        AbstractEconomicsObjectController mine = Open("ResBase");

        // "init2Buttons" is the label of the menu for an idle building; later tests expect
        // "init3Buttons" while an upgrade is running.
        Assert.Equal("init2Buttons", menu.currentLabel);
        MovieClip name = menu.getChildByName<MovieClip>("Name");
        Assert.Equal(mine.Name, name.getChildByName<TextField>("Name").text);
        Assert.Equal("2", name.getChildByName<MovieClip>("Level_MC").getChildByName<TextField>("Level").text);
        // `Assert.Same` checks that the camera's new target is the building's own transform
        // object, not just an equal one.
        Assert.Same(mine.transform, Camera.main.GetComponent<CameraFly>().newTarget);
        // Tapping the base scene outside any building should both take the menu off the stage and
        // clear the selection state.
        Run("tap BaseScenePart", "frames 30");
        Assert.False(QuickMenuHandlerScript.quickMenu.stage.contains(menu));
        Assert.Equal(UniverseSystemInfo.SelectionMenuState.Nothing, UniverseSystemInfo.selectionMenuState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UpgradeTakesThePriceQueuesTheBuildingAndRaisesItsLevelWhenTheTimeHasRun()
    {
        AbstractEconomicsObjectController mine = Open("ResBase");
        // The upgrade button switches the menu to its build view, which shows the price before
        // anything is spent.
        Run("click Main/upgradeButton", "frames 30");
        MovieClip price = menu.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("Price");
        Assert.Equal("initBuildMenu", menu.currentLabel);
        // The price read here also fixes the later balance: the 900 crystal in the data minus this
        // 600 leaves the 300 checked after confirming.
        Assert.Equal("600", price.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text);
        Assert.Equal("idle", price.getChildByName<MovieClip>("priceTxt").currentLabel);
        // Confirming is what sends the request; the 60 frames give the request and the menu change
        // time to finish before the checks.
        Run("click Main/buildMenu/buttonActiveGrade", "frames 60");

        Assert.Contains("/rest/build/upgrade/", log.ToString());
        Assert.Equal(State.UPGRADING, mine.Model.state);
        Assert.Equal(300, Shown("Crystall"));
        // The predicate passes if any node in the build queue points at this building's model.
        Assert.Contains(Entities.TaskQueue._buildQueue, node => node.NodeObject == mine.Model);
        Assert.Equal("init3Buttons", menu.currentLabel);
        // Runs the game long enough for the queued upgrade to complete; the level, XP and state
        // checks below depend on it having finished.
        Run("frames 5400");
        Assert.Equal(3, mine.Model.Level);
        // The data starts the player at 120 XP, so finishing the upgrade must grant some XP.
        Assert.True(UniverseSystemInfo.userXP > 120);
        Assert.Equal(UniverseSystemInfo.userXP + "/600", StartupDialogTests.Shown("player_panel").getChildByName<MovieClip>("bar").getChildByName<TextField>("xp").text);
        // The gain text is the XP earned (current XP minus the starting 120), followed by the
        // literal key "Interface/exp".
        Assert.Equal("+" + (UniverseSystemInfo.userXP - 120) + " Interface/exp", StartupDialogTests.Shown("player_panel").getChildByName<MovieClip>("plusXP").getChildByName<MovieClip>("exp").getChildByName<TextField>("expAmount").text);
        // The new capacity must equal the level-3 blueprint's capacity from the table, which shows
        // that the level-up applied the blueprint's values to the model.
        Assert.Equal(((AbstractResourceBaseModel)AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(mine.Model.GetType(), 3))._Capacity, ((AbstractResourceBaseModel)mine.Model)._Capacity);
        Assert.Equal(State.NORMAL, mine.Model.state);
        Assert.Equal("init2Buttons", menu.currentLabel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TooFewResourcesShowsTheRedPriceAndThePopupWhoseQuickUpgradePaysTheShortfallInCredits()
    {
        // Lowering the crystal from 900 to 300 leaves too little for the upgrade price.
        AbstractEconomicsObjectController centre = Open("WarfareCenter", "\"cr\": 900", "\"cr\": 300");
        Run("click Main/upgradeButton", "frames 30");
        // "red" is the price label when the player cannot pay; with enough resources it reads
        // "idle".
        Assert.Equal("red", menu.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("Price").getChildByName<MovieClip>("priceTxt").currentLabel);
        Run("click Main/buildMenu/buttonActiveGrade", "frames 60");
        MovieClip popup = QuickMenuHandlerScript.quickMenu.stage.getChildByName<MovieClip>("MainPopup");
        Assert.Equal("end3", popup.currentLabel);
        // The popup offers the shortfall: a price of 400 against 300 in stock leaves 100 to buy
        // with credits.
        Assert.Equal("100", popup.getChildByName<MovieClip>("moreCarb").getChildByName<TextField>("amount").text);
        // The "/rest/build/" prefix covers every build request, so this proves nothing was sent at
        // all.
        Assert.DoesNotContain("/rest/build/", log.ToString());
        Assert.Equal(State.NORMAL, centre.Model.state);

        Run("click MainPopup/moreCarb", "frames 60");
        Assert.Contains("/rest/build/upgradeForCredits/", log.ToString());
        Assert.Equal(State.UPGRADING, centre.Model.state);
        // The data starts with 50 coins; the quick upgrade converts the 100 missing crystal into
        // credits and takes that amount.
        Assert.Equal(50 - Converter.ResourceToCredit(100), Entities.TotalCoins);
        // The 300 in stock and the 100 bought are both spent, so nothing is left.
        Assert.Equal(0, Shown("Crystall"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AMissingMothershipLevelShowsRestrictedAndTheConfirmSendsNothing()
    {
        // Raising metallCollectorLevel in the data makes the next upgrade's requirement one the
        // player does not meet.
        AbstractEconomicsObjectController mine = Open("ResBase", "\"metallCollectorLevel\": 2", "\"metallCollectorLevel\": 3");
        Run("click Main/upgradeButton", "frames 30", "click Main/buildMenu/buttonActiveGrade", "frames 60");

        MovieClip button = menu.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("buttonActiveGrade");
        // The confirm button switches to "restricted" and shows the missing level instead of
        // sending a request.
        Assert.Equal("restricted", button.currentLabel);
        Assert.Equal("3", button.getChildByName<MovieClip>("restrictTxt").getChildByName<TextField>("restrict").text);
        Assert.DoesNotContain("/rest/build/", log.ToString());
        Assert.Equal(State.NORMAL, mine.Model.state);
    }

    [Fact]
    public void FinishNowPaysTheRemainingTimeInCreditsAndAppliesTheLevel()
    {
        // In the data the storage is already upgrading, which is why its menu opens with three
        // buttons, including the finish button.
        AbstractEconomicsObjectController storage = Open("Storage");
        Assert.Equal("init3Buttons", menu.currentLabel);
        // The credit cost is read from the button before clicking, so the coin check below follows
        // from what the menu showed.
        int cost = int.Parse(menu.getChildByName<MovieClip>("finishButton").getChildByName<TextField>("btnText").text);
        Run("click Main/finishButton", "frames 60");

        Assert.Contains("/rest/build/accelerate/", log.ToString());
        Assert.Equal(2, storage.Model.Level);
        Assert.Equal(State.NORMAL, storage.Model.state);
        Assert.Equal(50 - cost, Entities.TotalCoins);
        // A positive cost keeps the coin check from passing when no charge was made.
        Assert.True(cost > 0);
        Assert.DoesNotContain(Entities.TaskQueue._buildQueue, node => node.NodeObject == storage.Model);
        Assert.Equal("init2Buttons", menu.currentLabel);
    }

    [Fact]
    public void AFinishOverTheLevelsXPBoundShowsTheNewLevelAndTheLevelUpEffectUntilItsEnd()
    {
        // Starting at 599 XP, one below the 600 bound shown in the upgrade test, makes the XP from
        // finishing the storage push the player to the next level.
        Open("Storage", "\"expAmount\": 120", "\"expAmount\": 599");
        Run("click Main/finishButton");
        // Waits at most 60 single frames and stops at the first frame whose level reads "4", so
        // the level-up effect is checked while it is still showing.
        for (int i = 0; i < 60 && StartupDialogTests.Shown("player_panel").getChildByName<TextField>("level").text != "4"; i++)
        {
            Run("frames 1");
        }
        Assert.Equal("4", StartupDialogTests.Shown("player_panel").getChildByName<TextField>("level").text);
        Assert.Equal(UniverseSystemInfo.userXP + "/1000", StartupDialogTests.Shown("player_panel").getChildByName<MovieClip>("bar").getChildByName<TextField>("xp").text);
        // The effect is on screen right after the level change and gone five frames later.
        Assert.NotNull(StartupDialogTests.Shown("lvlup_effect"));
        Run("frames 5");
        Assert.Null(StartupDialogTests.Shown("lvlup_effect"));
    }

    [Fact]
    public void FinishNowWithTooFewCreditsOpensTheCreditsPopupWithoutARequest()
    {
        // With no coins, finishing now cannot be paid for.
        AbstractEconomicsObjectController storage = Open("Storage", "\"coins\": 50", "\"coins\": 0");
        Run("click Main/finishButton", "frames 60");

        // "end4" is the popup that asks for more credits. The storage must still be upgrading and
        // no build request may have gone out.
        Assert.Equal("end4", QuickMenuHandlerScript.quickMenu.stage.getChildByName<MovieClip>("MainPopup").currentLabel);
        Assert.DoesNotContain("/rest/build/", log.ToString());
        Assert.Equal(State.UPGRADING, storage.Model.state);
    }

    [Fact]
    public void CancelAsksFirstThenRefundsHalfThePriceAndEndsTheUpgrade()
    {
        AbstractEconomicsObjectController storage = Open("Storage");
        Run("click Main/cancelButton", "frames 60");
        // The first click only opens the confirmation popup ("end5"); no request is sent yet.
        Assert.Equal("end5", QuickMenuHandlerScript.quickMenu.stage.getChildByName<MovieClip>("MainPopup").currentLabel);
        Assert.DoesNotContain("/rest/build/", log.ToString());
        Run("click MainPopup/cancelBtn", "frames 60");

        Assert.Contains("/rest/build/cancel/", log.ToString());
        // Half of the 400 price comes back: 900 + 200 = 1100.
        Assert.Equal(900 + 400 / 2, Shown("Crystall"));
        // Cancelling leaves the level as it was before the upgrade and removes the building from
        // the build queue.
        Assert.Equal(1, storage.Model.Level);
        Assert.Equal(State.NORMAL, storage.Model.state);
        Assert.DoesNotContain(Entities.TaskQueue._buildQueue, node => node.NodeObject == storage.Model);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void InfoShowsTheDescriptionAndTheBars()
    {
        AbstractEconomicsObjectController mine = Open("ResBase");
        Run("click Main/infoButton", "frames 60");

        Assert.Equal("init_info", menu.currentLabel);
        MovieClip info = menu.getChildByName<MovieClip>("infoMenu");
        Assert.Equal(mine.Description, info.getChildByName<MovieClip>("infoText").getChildByName<TextField>("buildingText").text);
        // The bar text ends with ": " and the formatted value; the cast to int drops any fraction
        // of the hourly production before formatting.
        Assert.EndsWith(": " + Converter.resourseFormat((int)((AbstractResourceBaseModel)mine.Model).ProductionPerHour), info.getChildByName<MovieClip>("bar1").getChildByName<TextField>("barText").text);
        Assert.EndsWith(": " + Converter.resourseFormat((int)((AbstractResourceBaseModel)mine.Model).Capacity), info.getChildByName<MovieClip>("bar2").getChildByName<TextField>("barText").text);
    }

    [Fact]
    public void CollectingMovesTheCollectorIntoTheStorage()
    {
        Open("ResBase");
        // "full" means the collector holds metal and the storage has room for it.
        Assert.Equal("full", menu.getChildByName<MovieClip>("gatherRes1").getChildByName<MovieClip>("icon").currentLabel);
        Run("click Main/gatherRes1/icon", "frames 60");

        Assert.Contains("/rest/common/gatherMetallFromCollector/", log.ToString());
        // The 120 metal in the collector moves into storage, 1500 + 120 = 1620, and the panel and
        // the manager's total must agree.
        Assert.Equal(1500 + 120, Shown("Metall"));
        Assert.Equal(1500 + 120, (int)Entities._TotalR1InStorages);
        Assert.Equal(0, (int)Entities.R1InMine);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFullStorageShowsOverFullAndCollectsNothing()
    {
        // Raising the stored metal to 3000 leaves no room, so the icon shows "over_full".
        Open("ResBase", "\"met\": 1500", "\"met\": 3000");
        MovieClip icon = menu.getChildByName<MovieClip>("gatherRes1").getChildByName<MovieClip>("icon");
        Assert.Equal("over_full", icon.currentLabel);
        Run("click Main/gatherRes1/icon", "frames 60");

        // The prefix matches any gather request, and the collector keeps its 120 metal.
        Assert.DoesNotContain("/rest/common/gather", log.ToString());
        Assert.Equal(120, (int)Entities.R1InMine);
    }
}
