/*
 * Boots a player from new-player.json, edited to the state the tutorial phases up to Portal leave,
 * served with the matching map and opponent files. It then plays the late tutorial phases (the
 * Revenge battle, Mine1, the ark upgrade with camera gestures, Missions) through Commands,
 * asserting phases, steps and server requests. GameServer.Server.Received is cleared after boot,
 * so only requests made during the test count. Dispose closes the database manager and clears the
 * SQLite connection pools before deleting the folder, so no pooled connection still holds a file
 * there.
 */
using System;
using System.IO;
using Assets.Scripts.PublicEnum;
using Host;
using UnityEngine;
using Xunit;

public class TutorialEndTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "tutorial-end-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Commands commands = new Commands(TextWriter.Null);

    private static string Data(string name)
    {
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name + ".json"));
    }

    /// <summary>
    /// A new player with what the phases up to Portal leave (shipyard, warfare centre, portal, a cannon in slot 1,
    /// Light1 ships), with the new player's map and opponent; the base started and the tutor's first speech opened.
    /// </summary>
    private void Start(int light1, params string[] changes)
    {
        // These replacements match new-player.json's exact text, including the newline and
        // six-space indent before each array's first element. Text that doesn't match is silently
        // left unchanged. With light1 = 10 the first shipsAmount entry becomes 10, and slot 1 gets
        // cannon 1.
        string user = Data("new-player").Replace("\"shipYardLevel\": 0", "\"shipYardLevel\": 1").Replace("\"warfareCenterLevel\": 0", "\"warfareCenterLevel\": 1")
            .Replace("\"portalStationLevel\": 0", "\"portalStationLevel\": 1").Replace("\"nick\": \"\"", "\"nick\": \"Tester\"")
            .Replace("\"shipsAmount\": [\n      0,", "\"shipsAmount\": [\n      " + light1 + ",").Replace("\"cannonsInSlots\": [\n      0,", "\"cannonsInSlots\": [\n      1,");
        // Changes are applied as (old, new) pairs in order; an odd trailing element is ignored.
        for (int i = 0; i + 1 < changes.Length; i += 2)
        {
            user = user.Replace(changes[i], changes[i + 1]);
        }
        // user, map and opponent are each written over the fresh copy of the data folder.
        int port = StartTests.StartServer("user", user, "map", Data("new-player-map"), "opponent", Data("new-player-opponent"));
        StartTests.StartToBase(port, folder, commands, true);
        GameServer.Server.Received.Clear();
        Run("frames 300");
    }

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    /// <summary>
    /// Matches the exact runtime type T (subclasses don't match). If no controller matches, Find
    /// returns null and reading Model throws.
    /// </summary>
    private static AbstractEconomicsObjectModel Model<T>()
    {
        return BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(T))).Model;
    }

    public void Dispose()
    {
        MonoSingleton<DataLayer.DatabaseManager>.Instance.Close();
        EngineHost.Reset();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void RevengeAttacksThePiratePlanetWithReinforcementsAndASpellThenGoesOnToMine1()
    {
        Start(10);
        Assert.Equal(TutorPhase.Revenge, TutorialBuildingManager.phase);
        Run("click MainTutor", "frames 60", "click map_button1", "frames 200", "click MainTutor", "frames 120");
        Assert.Equal(TutorButtons.CurPlanet, TutorialBuildingManager.curBtn);
        int step = TutorialBuildingManager.curStepNumber;
        // A tap on the wrong planet is ignored: button and step stay put. Only Planet1 moves the
        // tutor on to Attack.
        Run("tap Planet0");
        Assert.Equal(TutorButtons.CurPlanet, TutorialBuildingManager.curBtn);
        Assert.Equal(step, TutorialBuildingManager.curStepNumber);
        Run("tap Planet1");
        Assert.Equal(TutorButtons.Attack, TutorialBuildingManager.curBtn);
        // Holding n1 for 60 frames deploys ships; the army cost is expected to reach 5.
        Run("click planet_menu/attack", "frames 200", "click MainTutor", "frames 60", "press MainBattle/n1", "frames 60", "release MainBattle/n1", "frames 130");
        Assert.Equal(5, BattleController.GetInstance().armyCurrentCost);
        Run("click MainTutor", "frames 60", "click deploy_btn", "frames 800", "click MainTutor", "frames 60");
        Assert.Equal(TutorButtons.SpellBtn, TutorialBuildingManager.curBtn);
        // The Damage spell is placed on the enemy cannon and must become the first entry in
        // spellList.
        Run("click spell_bar/Damage", "frames 10", "tap Cannon1(Clone)", "frames 10");
        Assert.Equal(SpellType.Damage, BattleController.GetInstance().spellList[0].spellType);
        // The second wave is deployed, and 3000 frames let the battle finish. The tutorial expects
        // wave 2, an attacker win and a simulateBattle request.
        Run("click deploy_btn", "frames 30", "press MainBattle/n1", "frames 60", "release MainBattle/n1", "click deploy_btn", "frames 3000");
        Assert.Equal(2, BattleController.GetInstance().currentWaveNumber);
        Assert.True(BattleController.attackerWin);
        Assert.True(GameServer.Server.Received.ContainsKey("fleet/simulateBattle"));

        Run("click results_window/backBtn", "frames 150");
        // Back at the base the Revenge phase is at step 15. One more tutor click and the map
        // button move it to Mine1 step 1.
        Assert.Equal(15, TutorialBuildingManager.curStepNumber);
        Run("click MainTutor", "frames 60", "click map_button1", "frames 30");
        Assert.Equal(TutorPhase.Mine1, TutorialBuildingManager.phase);
        Assert.Equal(1, TutorialBuildingManager.curStepNumber);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Mine1ThenTheArksUpgradeAfterTheCameraGesturesThenMissionsEndTheTutorial()
    {
        // With no Light1 ships the same edited base resumes in Mine1 rather than Revenge.
        Start(0);
        Assert.Equal(TutorPhase.Mine1, TutorialBuildingManager.phase);
        Run("click MainTutor", "frames 60", "click shopButton", "frames 60", "click Buildingmenu/buildings", "frames 60", "click Buildingmenu/ResBase/iconContainer",
            "frames 150", "click Main/buildMenu/buttonActiveGrade", "frames 60", "click Main/finishButton", "frames 150");
        Assert.Equal(1, Model<ResourceBase1Controller>().Level);
        Assert.Equal(TutorPhase.GradeArk, TutorialBuildingManager.phase);

        // Each pinch advances the step separately: step 2 after the first, step 3 after the
        // second.
        Run("click MainTutor", "frames 60", "drag 1000 700 1200 700", "frames 90", "pinch 1600 400", "frames 90");
        Assert.Equal(2, TutorialBuildingManager.curStepNumber);
        Run("pinch 1600 400", "frames 90");
        Assert.Equal(3, TutorialBuildingManager.curStepNumber);
        Run("click MainTutor", "frames 60", "click Mothership", "frames 120", "click Main/upgradeButton", "frames 60", "click Main/buildMenu/buttonActiveGrade",
            "frames 60", "click Main/finishButton", "frames 200");
        Assert.Equal(2, Model<MainShipController>().Level);
        Assert.Equal(TutorPhase.Missions, TutorialBuildingManager.phase);

        // The long run lets the Missions phase finish. The tutorial must end with the menu
        // hideable and the device token sent.
        Run("click MainTutor", "frames 60", "click achieve_button", "frames 1000");
        Assert.Equal(TutorPhase.End, TutorialBuildingManager.phase);
        Assert.True(TutorialBuildingManager.tutorEnded && TutorialBuildingManager.canHideMenu);
        Assert.True(GameServer.Server.Received.ContainsKey("common/bindDeviceToken"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnArkAboveLevelOneResumesWithTheTutorialEnded()
    {
        // Only the ark's level changes. Level 2 alone is expected to resume with the tutorial
        // already ended.
        Start(0, "\"motherShipLevel\": 1", "\"motherShipLevel\": 2");
        Assert.Equal(TutorPhase.End, TutorialBuildingManager.phase);
        Assert.True(TutorialBuildingManager.tutorEnded);
    }
}
