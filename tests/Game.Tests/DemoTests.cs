/*
 * Runs the demo build as a player would. Each instance starts the program in "Demo" mode against a
 * new local server and drives it with click, tap and frames commands. The tests check which object
 * the demo camera targets, which URLs were opened, the countdown and the scene loaded at the end.
 * `Dispose` clears the static kickStarterAvaliable flag, so a test that set it cannot change the
 * next test's result.
 */
using System;
using System.IO;
using Host;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class DemoTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "demo-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The runner's output goes to a writer that is never read; the tests check game state
    /// directly.
    /// </summary>
    private readonly Commands commands = new Commands(new StringWriter());

    public DemoTests()
    {
        EngineHost.Reset();
        Program.Start("127.0.0.1:" + StartTests.StartServer(), folder, "Demo");
    }

    public void Dispose()
    {
        UniverseSystemInfo.kickStarterAvaliable = false;
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The object the demo camera is currently flying to or resting on.
    /// </summary>
    private static Transform Target()
    {
        return Camera.main.GetComponent<CameraFlyDemo>().target;
    }

    /// <summary>
    /// The start panel opens at 7 s; its button flies the camera to the lab and the continue panel follows with its links.
    /// </summary>
    private void OpenContinuePanel()
    {
        commands.Run("frames 220");
        commands.Run("click planetMenu/button1");
        commands.Run("frames 75");
    }

    [Fact]
    public void TheStartButtonFliesToTheLabTheLinksOpenTheirAddressesAndContinueFliesBack()
    {
        OpenContinuePanel();
        Assert.Equal("ResearchLab", Target().name);
        commands.Run("click continue/website");
        commands.Run("click continue/facebook");
        commands.Run("click continue/post");
        // Three links are clicked but only two URLs are recorded, so the "post" link opens
        // nothing.
        Assert.Equal(new[] { "http://www.game-site.example/", "http://social-page.example/game" }, EngineHost.OpenedUrls);

        commands.Run("click continue/button1");
        commands.Run("frames 90");
        Assert.Equal("Mothership", Target().name);
        commands.Run("tap ShipYard");
        commands.Run("frames 40");
        Assert.Equal("ShipYard", Target().name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheKickstarterLinkOpensOnlyWhileAvailable()
    {
        OpenContinuePanel();
        commands.Run("click continue/kickStarter");
        // The kickstarter flag is false at start, so the click opens nothing.
        Assert.Empty(EngineHost.OpenedUrls);

        // Restarts against a new server in the same folder and sets the flag after the start but
        // before the panel opens; the second click should then open the kickstarter URL.
        EngineHost.Reset();
        Program.Start("127.0.0.1:" + StartTests.StartServer(), folder, "Demo");
        UniverseSystemInfo.kickStarterAvaliable = true;
        OpenContinuePanel();
        commands.Run("click continue/kickStarter");
        Assert.Equal(new[] { UniverseSystemInfo.kickStarterUrl }, EngineHost.OpenedUrls);
    }

    [Fact]
    public void TheCountdownEndsInTheWarningWhoseBattleButtonLoadsBattlefield()
    {
        // The countdown timer clip does not exist until this point, so it is looked up only after
        // these frames.
        commands.Run("frames 1830");
        MovieClip timer = GameObject.Find("FlashGUI_QuickMenuHandler").GetComponent<MovieClipOverlayCameraBehaviour>().stage.getChildByName<MovieClip>("timer1");
        commands.Run("frames 345");
        // 345 frames later the timer must read "00:09", which checks that the countdown runs in
        // real game time.
        Assert.Equal("00:09", timer.getChildByName<MovieClip>("text").getChildByName<TextField>("timer").text);
        commands.Run("frames 330");
        commands.Run("click main/battle");
        commands.Run("frames 120");
        Assert.Equal("Battlefield", Application.loadedLevelName);
        // Loading the battle scene from the demo also asks the application to quit.
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(EngineHost.Exceptions);
    }
}
