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

    private static string NewPlayer(params string[] changes)
    {
        string user = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "new-player.json"));
        for (int i = 0; i + 1 < changes.Length; i += 2)
        {
            user = user.Replace(changes[i], changes[i + 1]);
        }
        return user;
    }

    private int port;

    private void Start(string user)
    {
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

    [Fact]
    public void NewPlayerPlacesTheFirstCannonAndGoesOnToTheFakeBattle()
    {
        Console.SetOut(log);
        Start(NewPlayer());
        Run("click enterName/enterBtn", "frames 150");
        Assert.Equal(TutorPhase.Begin, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);

        Run("click MainTutor", "frames 60", "click MainTutor", "frames 60");
        Assert.Equal(TutorButtons.DefOverBtn, TutorialBuildingManager.curBtn);
        Run("click DefencePlatform", "frames 100", "click MainDef/Slot1", "frames 60", "click MainDef/cannonType/current", "frames 60");
        Assert.Equal(TutorButtons.CurCannon, TutorialBuildingManager.curBtn);
        Run("click MainDef/types/type1", "frames 30");

        Assert.Equal(TutorPhase.FakeBattle, TutorialBuildingManager.phase);
        Assert.Equal(CannonType.Cannon1, ((AbstractSlotController)BuildManager.slotObjectControllList[0]).currentCannon);
        Assert.Contains("WWW POST http://127.0.0.1:" + port + "/updateCustomName", log.ToString());
        Assert.Contains("/rest/slots/setCannonInSlot/", log.ToString());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void APlayerWithAShipyardAndFewerThanTenLight1ShipsResumesInFirstFleetAndBuildsItOnToWarfare()
    {
        UniverseSystemInfo.shipYardQueueAmount = 0;
        Start(NewPlayer("\"shipYardLevel\": 0", "\"shipYardLevel\": 1", "\"nick\": \"\"", "\"nick\": \"Tester\""));
        Assert.Equal(TutorPhase.FirstFleet, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);

        Run("click MainTutor", "frames 30", "click Main/specialButton", "frames 90");
        Assert.Equal(TutorButtons.ShipBtn, TutorialBuildingManager.curBtn);
        for (int i = 0; i < TutorialBuildingManager.firstFleetCount; i++)
        {
            Run("click MainSY/Light1/iconContainer", "frames 5");
        }
        Assert.Equal(4, TutorialBuildingManager.curStepNumber);
        Run("frames 6200");

        Assert.Equal(10, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal(TutorPhase.Warfare, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);
        Assert.Empty(EngineHost.Exceptions);
    }
}
