/*
 * Boots a player from new-player.json with text replacements per test, then plays the early
 * tutorial phases through Commands. The player goes from placing the first cannon through the
 * scripted battles and the first buildings to Revenge, or resumes at the phase the edited base has
 * reached. Only the first test sends the console into log, to check the request URLs printed
 * during play; Dispose restores the console either way, resets the engine host and deletes the
 * folder.
 */
using System;
using System.IO;
using Assets.Scripts.PublicEnum;
using Host;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly Commands commands = new Commands(TextWriter.Null);

    /// <summary>
    /// Changes are (old, new) pairs applied in order. They must match the file's text exactly,
    /// indentation included, or they change nothing.
    /// </summary>
    private static string NewPlayer(params string[] changes)
    {
        string user = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "new-player.json"));
        for (int i = 0; i + 1 < changes.Length; i += 2)
        {
            user = user.Replace(changes[i], changes[i + 1]);
        }
        return user;
    }

    /// <summary>
    /// The port is kept so the first test can expect it in the logged updateCustomName URL.
    /// </summary>
    private int port;

    private void Start(string user)
    {
        // This static is reset before each boot, so a value left by an earlier test can't carry
        // into this one.
        UniverseSystemInfo.shipYardQueueAmount = 0;
        port = StartTests.StartServer("user", user);
        StartTests.StartToBase(port, folder, commands, true);
        commands.Run("frames 300");
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    private void Build(string building, TutorPhase next)
    {
        // Opens the shop, picks the building, starts it, then accelerates it with finishButton.
        // The waits give each menu time to open and the build time to complete.
        Run("click MainTutor", "frames 60", "click shopButton", "frames 60", "click Buildingmenu/buildings", "frames 60",
            "click Buildingmenu/" + building + "/iconContainer", "frames 120", "click Main/buildMenu/buttonActiveGrade", "frames 120",
            "click Main/finishButton", "frames 200");
        // Takes the first building controller whose name contains the building's name. It must be
        // at level 1, and the tutor must have moved to next.
        Assert.Equal(1, BuildManager.buildingObjectControllList.Find(b => b.name.Contains(building)).Model.Level);
        Assert.Equal(next, TutorialBuildingManager.phase);
    }

    [Fact]
    public void NewPlayerGoesFromTheFirstCannonThroughTheScriptedBattlesAndTheFirstBuildingsToRevenge()
    {
        // The console goes into log only for this test, for the URL checks at its end.
        Console.SetOut(log);
        Start(NewPlayer());
        Run("click enterName/enterBtn", "frames 150");
        Assert.Equal(TutorPhase.Begin, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);

        Run("click MainTutor", "frames 60", "click MainTutor", "frames 60");
        Assert.Equal(TutorButtons.DefOverBtn, TutorialBuildingManager.curBtn);
        // The tutor leads from the defence platform to slot 1 and its cannon type list. Picking
        // type1 then puts Cannon1 in the first slot and moves on to FakeBattle.
        Run("click DefencePlatform", "frames 100", "click MainDef/Slot1", "frames 60", "click MainDef/cannonType/current", "frames 60");
        Assert.Equal(TutorButtons.CurCannon, TutorialBuildingManager.curBtn);
        Run("click MainDef/types/type1", "frames 200");
        Assert.Equal(TutorPhase.FakeBattle, TutorialBuildingManager.phase);
        Assert.Equal(CannonType.Cannon1, ((AbstractSlotController)BuildManager.slotObjectControllList[0]).currentCannon);

        Run("click MainTutor", "frames 700");
        Assert.Equal(BattleController.BattleType.Fake, BattleController.battleType);
        Assert.Equal(3, TutorialBuildingManager.curStepNumber);
        // The first scripted battle is Fake. After deploying, the second is Fake2 and must end
        // with an attacker win.
        Run("click MainTutor", "frames 60", "click deploy_btn", "frames 1500");
        Assert.Equal(BattleController.BattleType.Fake2, BattleController.battleType);
        Assert.True(BattleController.attackerWin);
        Run("click results_window/backBtn", "frames 200", "click MainTutor", "frames 150");
        Assert.Equal(TutorPhase.Shipyard, TutorialBuildingManager.phase);

        Build("ShipYard", TutorPhase.FirstFleet);
        Run("click MainTutor", "frames 30", "click Main/specialButton", "frames 90");
        for (int i = 0; i < TutorialBuildingManager.firstFleetCount; i++)
        {
            Run("click MainSY/Light1/iconContainer", "frames 5");
        }
        Run("frames 60", "click MainSY/current1/finish", "frames 200");
        Assert.Equal(10, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal(TutorPhase.Warfare, TutorialBuildingManager.phase);
        Build("WarfareCenter", TutorPhase.Portal);
        Build("PortalStation", TutorPhase.Revenge);

        // These lines in the console log show the name, cannon, fleet acceleration and build
        // acceleration requests were all sent.
        Assert.Contains("WWW POST http://127.0.0.1:" + port + "/updateCustomName", log.ToString());
        Assert.Contains("/rest/slots/setCannonInSlot/", log.ToString());
        Assert.Contains("/rest/fleet/accelerateShipBuildQueue/", log.ToString());
        Assert.Contains("/rest/build/accelerate/", log.ToString());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void APlayerWithAShipyardAndFewerThanTenLight1ShipsResumesInFirstFleetAndBuildsItOnToWarfare()
    {
        Start(NewPlayer("\"shipYardLevel\": 0", "\"shipYardLevel\": 1", "\"nick\": \"\"", "\"nick\": \"Tester\""));
        Assert.Equal(TutorPhase.FirstFleet, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);

        Run("click MainTutor", "frames 30", "click Main/specialButton", "frames 90");
        Assert.Equal(TutorButtons.ShipBtn, TutorialBuildingManager.curBtn);
        for (int i = 0; i < TutorialBuildingManager.firstFleetCount; i++)
        {
            Run("click MainSY/Light1/iconContainer", "frames 5");
        }
        // Queuing the ships moves the phase to step 4. The 6200 frames then let the queue finish
        // on its own, without acceleration, reaching 10 Light1 ships and Warfare step 1.
        Assert.Equal(4, TutorialBuildingManager.curStepNumber);
        Run("frames 6200");

        Assert.Equal(10, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal(TutorPhase.Warfare, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Each row gives the expected phase and then (old, new) pairs for NewPlayer. In the Shipyard
    /// row the shipyard is under construction (status 1, 30 of 60 left).
    /// </summary>
    [Theory]
    [InlineData(TutorPhase.FakeBattle, "\"cannonsInSlots\": [\n      0", "\"cannonsInSlots\": [\n      1")]
    [InlineData(TutorPhase.Shipyard, "\"structureName\": []", "\"structureName\": [\"ShipYard\"]", "\"status\": []", "\"status\": [1]",
        "\"gradeTimeRemaining\": []", "\"gradeTimeRemaining\": [30]", "\"gradeTime\": []", "\"gradeTime\": [60]")]
    [InlineData(TutorPhase.Warfare, "\"shipYardLevel\": 0", "\"shipYardLevel\": 1", "\"shipsAmount\": [\n      0", "\"shipsAmount\": [\n      10")]
    [InlineData(TutorPhase.Portal, "\"warfareCenterLevel\": 0", "\"warfareCenterLevel\": 1")]
    public void AResumedPlayerEntersThePhaseItsBaseHasReached(TutorPhase phase, params string[] changes)
    {
        Start(NewPlayer(changes));
        Assert.Equal(phase, TutorialBuildingManager.phase);
        Assert.Empty(EngineHost.Exceptions);
    }
}
