using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.PublicEnum;
using Host;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

/// <summary>
/// The buildings' special screens (research lab, shipyard with its socket, defence platform, hangar), reached from the
/// overview and driven by the host's input commands on the server stand-in.
/// </summary>
public class SpecialMenuTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "special-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Commands commands = new Commands(TextWriter.Null);
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter stdout = Console.Out;

    public void Dispose()
    {
        Console.SetOut(stdout);
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Boots to the base on the stand-in's user.json with free workers, two kinds of defence boost, a third slot built, the
    /// mothership at 4 and the shipyard and hangar at 2 (changed further by change), taps the building's overview icon and
    /// runs the lines; from then on the server's request log and the game's log are kept.
    /// </summary>
    private void Open(string building, Action<JsonNode> change, params string[] lines)
    {
        JsonNode user = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "user.json")));
        user["userResources"]["workers"] = 3;
        user["userBoosts"]["def"] = new JsonArray(2, 1);
        JsonNode levels = user["buildingsLevelAdapter"];
        levels["slots"][2] = 1;
        levels["motherShipLevel"] = 4;
        levels["shipYardLevel"] = 2;
        levels["hangarLevel"] = 2;
        change?.Invoke(user);
        StartTests.StartToBase(StartTests.StartServer("user", user.ToJsonString()), folder, commands, true);
        Console.SetOut(TextWriter.Synchronized(log));
        Run("click " + building, "frames 90");
        Run(lines);
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    private int Logged(string line)
    {
        return log.ToString().Split('\n').Count(l => l.Trim() == line);
    }

    private static MovieClip Clip(string path)
    {
        DisplayObject clip = QuickMenuHandlerScript.quickMenu.GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        foreach (string name in path.Split('/'))
        {
            clip = clip.getChildByName<MovieClip>(name);
        }
        return (MovieClip)clip;
    }

    private static string Text(string path)
    {
        int at = path.LastIndexOf('/');
        return Clip(path.Substring(0, at)).getChildByName<TextField>(path.Substring(at + 1)).text;
    }

    private static T Building<T>() where T : AbstractEconomicsObjectController
    {
        return (T)BuildManager.buildingObjectControllList.Find(item => item.GetType() == typeof(T));
    }

    private const string Research = "/UniverseRush_Flax/rest/research/";

    [Fact]
    public void AResearchRunsItsTimeAndRisesALevelOnTheLabScreen()
    {
        Open("ResearchLab", null, "click Main/specialButton", "frames 60", "click MainRL/r1", "frames 30", "click MainRL/current1/buttonActiveGrade", "frames 60");

        Assert.Equal(1, Logged("POST " + Research + "upgrade/"));
        Assert.Equal(ResearchType.Common8, EntityManager.GetInstance().TaskQueue._researchQueue.Single().researchType);
        Assert.Equal("show", Clip("MainRL/r1/bg/indicator").currentLabel);
        Assert.Equal(1350, EntityManager.GetInstance().TotalR1InStorages);
        Run("frames 3700");
        Assert.Equal(1, UniverseSystemInfo.researchsLevels[ResearchType.Common8]);
        Assert.Empty(EntityManager.GetInstance().TaskQueue._researchQueue);
        MovieClip level = Clip("MainRL/r1/bg/resLevel");
        Assert.Equal(level.getFrameLabel("idle") + 1, level.currentFrame);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARunningResearchFinishesForCreditsOrCancelsForHalfItsPrice()
    {
        Open("ResearchLab", null, "click Main/specialButton", "frames 60", "click MainRL/r1", "frames 30", "click MainRL/current1/buttonActiveGrade", "frames 60",
            "click MainRL/current1/finUpgrade", "frames 60");
        Assert.Equal(1, Logged("POST " + Research + "accelerate/"));
        Assert.Equal(1, UniverseSystemInfo.researchsLevels[ResearchType.Common8]);
        Assert.Equal(47, EntityManager.GetInstance().TotalCoins);

        Run("click MainRL/r2", "frames 30", "click MainRL/current1/buttonActiveGrade", "frames 60", "click MainRL/current1/cancel", "frames 30", "click MainPopup/cancelBtn", "frames 60");
        Assert.Equal(1, Logged("POST " + Research + "cancel/"));
        Assert.Equal(0, UniverseSystemInfo.researchsLevels[ResearchType.Common5]);
        Assert.Empty(EntityManager.GetInstance().TaskQueue._researchQueue);
        Assert.Equal(1275, EntityManager.GetInstance().TotalR1InStorages);
    }

    [Fact]
    public void AResearchTheLabIsTooLowForShowsItsConditionAndSendsNothing()
    {
        Open("ResearchLab", null, "click Main/specialButton", "frames 60", "click MainRL/r5", "frames 30", "click MainRL/current1/buttonActiveGrade", "frames 60");

        Assert.Equal("restricted", Clip("MainRL/r5/bg").currentLabel);
        Assert.Equal("2", Text("MainRL/r5/bg/restrict"));
        Assert.Equal("idle", Clip("MainRL/current1/buttonActiveGrade").currentLabel);
        Assert.Equal(0, Logged("POST " + Research + "upgrade/"));
        Assert.Empty(EntityManager.GetInstance().TaskQueue._researchQueue);
    }
}
