/*
 * Boots the in-process game to the base against the run's shared local game server, with user.json
 * rewritten per test, and then works through the startup dialogs (news, loyalty reward, commander
 * name), the settings menu, the overview icons, pause and resume, and push registration. Each test
 * drives input through Commands and checks stage clips, managers and request counts. Console
 * output and the Commands output both go into one log, and Received counts request lines in it.
 * Start must run first in every test. Dispose restores the console, resets the engine host and
 * deletes the per-test folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Host;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class StartupDialogTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "startup-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly Commands commands;

    /// <summary>
    /// The console is redirected before any engine code runs, so everything printed during the test
    /// lands in log. The synchronized wrapper serialises writes in case they come from more than
    /// one thread.
    /// </summary>
    public StartupDialogTests()
    {
        Console.SetOut(TextWriter.Synchronized(log));
        commands = new Commands(log);
    }

    /// <summary>
    /// The original Console.Out is restored first, so later tests don't keep writing into this
    /// instance's log. Directory.Delete throws if the folder is missing; every test here calls
    /// Start with seenIntro true, and that creates it.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Boots to the base on the server stand-in's user.json with the given fields changed (file: another data file's state).
    /// </summary>
    private void Start(string file = "user", params (string, JsonNode)[] fields)
    {
        // Reads the named file from the data folder copied next to the test binaries. Each field
        // overrides a top-level property, for example ("dayNumber", 2) becomes user["dayNumber"] =
        // 2 through JsonNode's implicit conversion.
        JsonNode user = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file + ".json")));
        foreach ((string name, JsonNode value) in fields)
        {
            user[name] = value;
        }
        // Whatever file was read, the result is always served as user.json. Start("new-player")
        // therefore makes the new player's state the booted user, and seenIntro true skips the
        // intro.
        StartTests.StartToBase(StartTests.StartServer("user", user.ToJsonString()), folder, commands, true);
        // Sixty more frames after the base is playable give the startup dialogs time to open
        // before the test looks for them.
        Run("frames 60");
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    /// <summary>The requests the server stand-in received on a route.</summary>
    private int Received(string route)
    {
        // Counts lines that, after trailing whitespace such as \r is trimmed, equal either the
        // REST form or the bare form of the route; "updateCustomName" matches "POST
        // /updateCustomName". The log is never cleared, so counts include the boot's own requests
        // (hence 2 getUserAdapter after one resume).
        return log.ToString().Split('\n').Count(line => line.TrimEnd() == "POST /UniverseRush_Flax/rest/" + route + "/" || line.TrimEnd() == "POST /" + route);
    }

    /// <summary>
    /// Looks only at the stage's direct children and returns the first MovieClip with that name, or
    /// null. Tests use null to mean the window is closed.
    /// </summary>
    internal static MovieClip Shown(string name)
    {
        Stage stage = QuickMenuHandlerScript.quickMenu.stage;
        return Enumerable.Range(0, stage.numChildren).Select(stage.getChildAt).OfType<MovieClip>().FirstOrDefault(clip => clip.name == name);
    }

    private static string Text(MovieClip clip, string path)
    {
        // Every segment but the last is a nested MovieClip and the last is a TextField.
        // "newsText/header" goes to clip newsText and reads its field header.
        string[] names = path.Split('/');
        for (int i = 0; i < names.Length - 1; i++)
        {
            clip = clip.getChildByName<MovieClip>(names[i]);
        }
        return clip.getChildByName<TextField>(names[names.Length - 1]).text;
    }

    [Fact]
    public void NewsThenLoyaltyRewardThenTheBaseInOverview()
    {
        // Seven daily amounts with dayNumber 2. The assertions expect position2 already gathered,
        // position3 current showing "+30" (the third entry), and position4 still "soon".
        Start("user", ("newsId", "7"), ("loyaltyReward", true), ("dayNumber", 2), ("loyaltyRewards", new JsonArray(10, 20, 30, 40, 50, 60, 70)));
        MovieClip news = Shown("news_window");
        Assert.Equal("Welcome", Text(news, "newsText/header"));
        Assert.Equal("The server stand-in is running.", Text(news, "newsText/player"));

        Run("click news_window/okBtn", "frames 30");
        Assert.Null(Shown("news_window"));
        Assert.Equal(1, Received("common/markNewsViewed"));
        MovieClip loyalty = Shown("loyalty_menu");
        Assert.Equal("gathered", loyalty.getChildByName<MovieClip>("position2").currentLabel);
        Assert.Equal("+30", Text(loyalty, "position3/amount"));
        Assert.Equal("soon", loyalty.getChildByName<MovieClip>("position4").getChildByName<MovieClip>("statusClip").currentLabel);

        EntityManager manager = EntityManager.GetInstance();
        // Coins and tokens are zeroed so the totals asserted after the click come only from what
        // the reward adds. Metal is expected to stay at the boot's 1500.
        manager.TotalCoins = 0;
        manager.TotalToken = 0;
        Run("click loyalty_menu/position3/statusClip/gatherBtn", "frames 30");
        Assert.Null(Shown("loyalty_menu"));
        Assert.Equal(1, Received("common/getLoyaltyReward"));
        Assert.Equal(80, (int)manager.TotalCoins);
        Assert.Equal(1500, (int)manager.TotalR1InStorages);
        Assert.True(CameraFly.view && QuickMenuHandlerScript.quickMenu.change);
        Assert.NotNull(Shown("ResBase"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ANewPlayerNamesTheCommander()
    {
        Start("new-player");
        Assert.NotNull(Shown("enterName"));
        // The typed "ace pilot" is expected to come back upper-cased as "ACE PILOT", both in the
        // stored nick and in the player panel.
        Run("click enterName/nameTxt", "type ace pilot", "click enterName/enterBtn", "frames 30");

        Assert.Null(Shown("enterName"));
        Assert.Equal(1, Received("updateCustomName"));
        Assert.Equal("ACE PILOT", AdaptersManager.Instance().InitialInfo.nick);
        Assert.Equal("ACE PILOT", Text(Shown("player_panel"), "player"));
        Assert.True(CameraFly.view);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndTheDialogStays()
    {
        Start("new-player");
        // The two tildes are expected to leave the field empty, so the name is refused:
        // "notUnique" is shown, the button stays idle, the nick stays empty and the camera stays
        // out of overview.
        Run("click enterName/nameTxt", "type ~~", "click enterName/enterBtn", "frames 30");

        MovieClip dialog = Shown("enterName");
        Assert.Equal("", Text(dialog, "nameTxt"));
        Assert.Equal("show", dialog.getChildByName<MovieClip>("notUnique").currentLabel);
        Assert.Equal("idle", dialog.getChildByName<MovieClip>("enterBtn").currentLabel);
        Assert.Equal("", AdaptersManager.Instance().InitialInfo.nick);
        Assert.False(CameraFly.view);
    }

    [Fact]
    public void SettingsToggleTheSoundsAndOpenTheLinks()
    {
        Start();
        // The fx and music buttons are toggled off. The three link buttons record their targets in
        // EngineHost.OpenedUrls in click order, and the indices below rely on that order.
        Run("click settings_btn", "frames 30", "click settings_menu/fxBtn", "click settings_menu/musicBtn", "click settings_menu/helpBtn", "frames 10",
            "click settings_menu/fbBtn", "click settings_menu/mailtoBtn");
        Assert.Equal("off", Shown("settings_menu").getChildByName<MovieClip>("musicBtn").currentLabel);
        Assert.True(AudioListFon.container.GetComponent<AudioSource>().mute);
        Assert.Equal("http://forum.game-server.example/", EngineHost.OpenedUrls[0]);
        Assert.StartsWith("https://www.facebook.com/", EngineHost.OpenedUrls[1]);
        Assert.StartsWith("mailto:", EngineHost.OpenedUrls[2]);

        // Tapping away from the menu closes it, and the preferences are checked only after that.
        // Their default of 1 makes a missing key fail the check.
        Run("tap 100 100");
        Assert.Null(Shown("settings_menu"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundEff", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("soundBG", 1));
    }

    [Fact]
    public void OverviewIconsGatherFlyAndTheButtonReturns()
    {
        Start();
        // All 13 overview icons listed in BaseSceneIcons must be on the stage.
        Assert.Equal(13, BaseSceneIcons().Count(name => Shown(name) != null));
        Assert.Equal("full", Shown("ResBase").getChildByName<MovieClip>("gatherIcon").currentLabel);

        Run("click ResBase", "frames 30");
        Assert.Equal(1, Received("common/gatherMetallFromCollector"));
        // 1500 metal plus the 120 gathered from the collector gives 1620, matching the "+120"
        // label.
        Assert.Equal(1620, (int)EntityManager.GetInstance().TotalR1InStorages);
        Assert.Equal("+120", Text(Shown("ResBase"), "gatherIcon/gatherEmpty/amountGathered/gathered"));
        Assert.True(QuickMenuHandlerScript.quickMenu.change);

        // Clicking a building icon flies the camera to it, which leaves overview and removes the
        // icons from the stage.
        Run("click ShipYard", "frames 60");
        Assert.False(CameraFly.view);
        Assert.StartsWith("ShipYard", Camera.main.GetComponent<CameraFly>().newTarget.name);
        Assert.Null(Shown("ResBase"));

        // The tap closes the building's view; over_button then flies back, and 90 frames let the
        // camera reach pointOfView exactly.
        Run("tap 100 100", "frames 60", "click over_button", "frames 90");
        Assert.True(CameraFly.view && QuickMenuHandlerScript.quickMenu.change);
        Assert.Equal(QuickMenuHandlerScript.quickMenu.pointOfView.transform.position, Camera.main.transform.position);
        Assert.NotNull(Shown("ResBase"));
        Assert.Null(Shown("over_button"));
        Assert.Empty(EngineHost.Exceptions);
    }

    private static string[] BaseSceneIcons()
    {
        return new[] { "Mothership", "ShipYard", "ResBase", "ResBase2", "Storage", "Storage2", "ResearchLab", "WarfareCenter", "DefencePlatform", "PortalStation", "Resource1MapMine", "Resource2MapMine", "DefenceHangar" };
    }

    [Fact]
    public void AResumeShowsTheServersStateOnce()
    {
        Start();
        EntityManager manager = EntityManager.GetInstance();
        Queue queue = manager.TaskQueue;
        // Counts of buildings and queues are taken before the resume. If they are equal
        // afterwards, the state was reloaded without a second copy being appended.
        int[] counts = { BuildManager.buildingObjectControllList.Count, queue._buildQueue.Count, queue._researchQueue.Count, queue._buildShipQueue.Count, Queue._productionQueue.Count };
        Run("click ResBase", "frames 30");
        Assert.Equal(1620, (int)manager.TotalR1InStorages);

        // The resume requests the user adapter a second time. Local metal falls from 1620 back to
        // the server's 1500.
        Run("pause", "frames 30", "resume", "frames 120");
        Assert.Equal(2, Received("common/getUserAdapter"));
        Assert.Equal(1500, (int)manager.TotalR1InStorages);
        Assert.Equal(counts, new[] { BuildManager.buildingObjectControllList.Count, queue._buildQueue.Count, queue._researchQueue.Count, queue._buildShipQueue.Count, Queue._productionQueue.Count });
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AResumeWhileVisitingBootsAgainFromSignIn()
    {
        Start();
        // visit is a static flag, so it is set back to false at the end to keep it out of later
        // tests.
        UniverseSystemInfo.visit = true;
        Run("pause", "resume", "frames 1");
        Assert.Equal("GCenter", Application.loadedLevelName);
        UniverseSystemInfo.visit = false;
    }

    [Fact]
    public void ThePushIdReachesTheServerOnce()
    {
        Start();
        // The long run gives push registration time to finish. The push id must then be set and
        // sent exactly once.
        Run("frames 2000");
        Assert.False(string.IsNullOrEmpty(SA_Singleton<GoogleCloudMessageService>.instance.registrationId));
        Assert.Equal(1, Received("common/bindDeviceToken"));
    }
}
