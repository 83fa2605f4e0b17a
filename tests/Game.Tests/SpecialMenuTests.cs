/*
 * Drives the game's building screens end to end through text commands, then checks the outcome in
 * three places: the static game state, the display tree and the lines the game writes to the
 * console. Open boots a fresh base from an edited copy of data/user.json and only then redirects
 * Console to the log, so only traffic after boot is counted. Run feeds further command lines, and
 * Logged, Clip and Text read the results. Open may run more than once in a fact, and the log keeps
 * growing across boots, so counts after a second Open include the first boot's lines. Dispose
 * restores the console before resetting the host and deleting the folder.
 */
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
    /// <summary>
    /// A per-instance save folder, reused if a fact boots twice.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "special-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// One command runner serves every boot and Run call in a fact; its own output is discarded.
    /// </summary>
    private readonly Commands commands = new Commands(TextWriter.Null);
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The console writer is captured at construction so Dispose can restore it after Open
    /// redirects output.
    /// </summary>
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
        // The defaults are written before change runs, so change can override them, for example by
        // putting the shipyard back to level 1.
        JsonNode user = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "user.json")));
        user["userResources"]["workers"] = 3;
        user["userBoosts"]["def"] = new JsonArray(2, 1);
        JsonNode levels = user["buildingsLevelAdapter"];
        levels["slots"][2] = 1;
        levels["motherShipLevel"] = 4;
        levels["shipYardLevel"] = 2;
        levels["hangarLevel"] = 2;
        change?.Invoke(user);
        // Each call starts a new server. The log is attached only after boot, and the Synchronized
        // wrapper keeps writes from other threads from interleaving in the StringWriter.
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
        // Counts whole lines equal to line after trimming. A trailing \r is ignored, and longer
        // lines that merely contain the text are not counted.
        return log.ToString().Split('\n').Count(l => l.Trim() == line);
    }

    private static MovieClip Clip(string path)
    {
        // Starts at the overlay camera's stage and follows each slash-separated name in turn. The
        // final cast requires the end point to be a MovieClip.
        DisplayObject clip = QuickMenuHandlerScript.quickMenu.GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        foreach (string name in path.Split('/'))
        {
            clip = clip.getChildByName<MovieClip>(name);
        }
        return (MovieClip)clip;
    }

    private static string Text(string path)
    {
        // The last segment names the TextField and the rest is the clip path. A path without a
        // slash gives at = -1, and Substring(0, -1) then throws.
        int at = path.LastIndexOf('/');
        return Clip(path.Substring(0, at)).getChildByName<TextField>(path.Substring(at + 1)).text;
    }

    private static T Building<T>() where T : AbstractEconomicsObjectController
    {
        // Matches the exact runtime type, so subclasses don't count. Find returns null when no
        // such controller was built.
        return (T)BuildManager.buildingObjectControllList.Find(item => item.GetType() == typeof(T));
    }

    /// <summary>
    /// Route prefix for the lab's REST calls; the facts append upgrade/, accelerate/ or cancel/.
    /// </summary>
    private const string Research = "/UniverseRush_Flax/rest/research/";

    [Fact]
    public void AResearchRunsItsTimeAndRisesALevelOnTheLabScreen()
    {
        // A research that finished while the player was away comes back with no time left; it must not stop the clock.
        Open("ResearchLab", user => user["activeResearchTasks"]["activeResearches"] = JsonNode.Parse("[{\"researchType\": 4, \"gradeTimeRemaining\": 0, \"gradeTime\": 300}]"), "click Main/specialButton", "frames 60", "click MainRL/r1", "frames 30", "click MainRL/current1/buttonActiveGrade", "frames 60");

        // One upgrade request is sent. The finished Common5 from the data has left the queue, so
        // only the new Common8 remains. Its indicator shows, and metal drops to 1350.
        Assert.Equal(1, Logged("POST " + Research + "upgrade/"));
        Assert.Equal(ResearchType.Common8, EntityManager.GetInstance().TaskQueue._researchQueue.Single().researchType);
        Assert.Equal("show", Clip("MainRL/r1/bg/indicator").currentLabel);
        Assert.Equal(1350, EntityManager.GetInstance().TotalR1InStorages);
        // 3700 frames run the new research to the end. The level rises, the queue empties and the
        // level clip moves one frame past idle.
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
        // Finishing the running research for credits sends one accelerate request, grants level 1
        // at once and leaves 47 coins.
        Assert.Equal(1, Logged("POST " + Research + "accelerate/"));
        Assert.Equal(1, UniverseSystemInfo.researchsLevels[ResearchType.Common8]);
        Assert.Equal(47, EntityManager.GetInstance().TotalCoins);

        // Starting the second research and confirming the cancel popup sends one cancel request.
        // Common5 stays at level 0, the queue is empty, and part of the metal comes back, leaving
        // 1275.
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

        // A research above the lab's level shows the restricted state with the required level 2.
        // The upgrade button stays idle, and no request or queue entry is made.
        Assert.Equal("restricted", Clip("MainRL/r5/bg").currentLabel);
        Assert.Equal("2", Text("MainRL/r5/bg/restrict"));
        Assert.Equal("idle", Clip("MainRL/current1/buttonActiveGrade").currentLabel);
        Assert.Equal(0, Logged("POST " + Research + "upgrade/"));
        Assert.Empty(EntityManager.GetInstance().TaskQueue._researchQueue);
    }

    /// <summary>
    /// The icon that the shipyard facts press and hold to order Light1 ships.
    /// </summary>
    private const string Yard = "MainSY/Light1/iconContainer";

    [Fact]
    public void ShipsOrderedByHoldingGoOverTheSocketIntoTheQueueAndOutToTheFleet()
    {
        Open("ShipYard", null, "click Main/specialButton", "frames 60", "press " + Yard, "frames 40", "release " + Yard, "frames 30");

        // Holding for 40 frames repeats the order: four AddShip socket messages, each costing 55
        // crystal. One ship is being built and six wait in a single node, so the head counter
        // shows 7 (6 + 1).
        Assert.Equal(4, Logged("socket AddShip@Light1@local_player"));
        Queue queue = EntityManager.GetInstance().TaskQueue;
        Assert.Equal(ShipType.Light1, queue.firstShipNode.shipType);
        Assert.Equal(6, queue._buildShipQueue.Single().amount);
        Assert.Equal("7", Text("MainSY/current1/iconSetHead/unitAmount/amount"));
        Assert.Equal(900 - 4 * 55, EntityManager.GetInstance().TotalR2InStorages);
        // After 1500 frames the queue has run out into the fleet, and the shipyard's Light1
        // counter agrees with the fleet count.
        Run("frames 1500");
        Assert.Equal(13, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Equal("13", Text("MainSY/n1/unitAmount/amount"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AQueuedShipCancelsForItsPriceTheQueueFinishesForCreditsAndTheInfoShowsTheShip()
    {
        Open("ShipYard", null, "click Main/specialButton", "frames 60", "press " + Yard, "frames 40", "release " + Yard, "frames 30",
            "click MainSY/current1/iconSetHead", "frames 10");
        // Tapping the queue head sends one RemoveShip over the socket and refunds that ship's 55
        // crystal, so only three ships' cost stays spent.
        Assert.Equal(1, Logged("socket RemoveShip@Light1@local_player"));
        Assert.Equal(900 - 3 * 55, EntityManager.GetInstance().TotalR2InStorages);

        // Finishing the whole queue for credits sends one accelerate request, moves the queued
        // ships into the fleet and clears the ship being built.
        Run("click MainSY/current1/finish", "frames 60");
        Assert.Equal(1, Logged("POST /UniverseRush_Flax/rest/fleet/accelerateShipBuildQueue/"));
        Assert.Equal(12 + 3 + 4 - 1, UniverseSystemInfo.Ships[ShipType.Light1]);
        Assert.Null(EntityManager.GetInstance().TaskQueue.firstShipNode);
        Assert.Equal(47, EntityManager.GetInstance().TotalCoins);

        // The Light2 info card opens with its defence type and space, and the shipyard's hologram
        // switches to Light2.
        Run("click MainSY/Light2/infoBtn", "frames 30");
        Assert.Equal("show", Clip("MainSY/infoBuilding").currentLabel);
        Assert.Equal("M", Clip("MainSY/infoBuilding/defenceType").currentLabel);
        Assert.Equal("2", Text("MainSY/infoBuilding/spaceTxt/space"));
        Assert.True(Building<ShipYardController>().GetComponentInChildren<ShipGologramContainer>().Light2.activeSelf);
    }

    [Fact]
    public void WhenTheFleetSocketClosesTheReconnectButtonAppearsAndReconnects()
    {
        Open("ShipYard", null, "click Main/specialButton", "frames 60");
        // After a normal close of the fleet socket, a single GUI button at the given rect appears
        // within 200 frames.
        ShipYardMenu yard = UnityEngine.Object.FindObjectOfType<ShipYardMenu>();
        Assert.Empty(GUI.buttons);
        yard.ws.Close(HTTP.WebSocket.CloseEventCode.CloseEventCodeNormalClosure, "");
        Run("frames 200");
        Assert.Equal(new Rect(764, 643, 520, 250), GUI.buttons.Single());

        // After the gui command the socket is connected again and the button is gone. The socket
        // route was requested once and the user adapter was fetched once more.
        Run("gui 1024 768", "frames 60");
        Assert.True(yard.ws.connected);
        Assert.Empty(GUI.buttons);
        Assert.Equal(1, Logged("GET /UniverseRush_Flax/fleetBuildSocket"));
        Assert.Equal(1, Logged("POST /UniverseRush_Flax/rest/common/getUserAdapter/"));
    }

    [Fact]
    public void OrdersWithoutTheRoomOrTheCrystalAreRefusedAndNothingIsSent()
    {
        // The static queue amount is cleared before boot. With the shipyard at level 1 and 2400
        // crystal, a 150-frame hold stops at 20 AddShip messages and the icon turns restricted2;
        // the later press adds none.
        UniverseSystemInfo.shipYardQueueAmount = 0;
        Open("ShipYard", user =>
        {
            user["buildingsLevelAdapter"]["shipYardLevel"] = 1;
            user["userResources"]["cr"] = 2400;
        }, "click Main/specialButton", "frames 60", "press " + Yard, "frames 150", "release " + Yard, "press " + Yard, "frames 30");
        Assert.Equal("restricted2", Clip(Yard).currentLabel);
        Assert.Equal(20, Logged("socket AddShip@Light1@local_player"));

        // A second boot with no crystal: pressing the icon shows MainPopup instead of ordering.
        // The count of 20 carries over from the first boot's log, so an unchanged count means
        // nothing new was sent, and crystal stays at 0.
        Open("ShipYard", user => user["userResources"]["cr"] = 0, "click Main/specialButton", "frames 60", "press " + Yard, "frames 10");
        Stage stage = QuickMenuHandlerScript.quickMenu.GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        Assert.Contains(Enumerable.Range(0, stage.numChildren), i => stage.getChildAt(i).name == "MainPopup" && stage.getChildAt(i).visible);
        Assert.Equal(20, Logged("socket AddShip@Light1@local_player"));
        Assert.Equal(0, EntityManager.GetInstance().TotalR2InStorages);
    }

    [Fact]
    public void AnEmptySlotTakesTheCannonChosenForItAndALockedOneIsRefused()
    {
        // Slot3 exists because Open builds the third slot. The locked second cannon type shows
        // restricted with its required level 2 and sends no request.
        Open("DefencePlatform", null, "click MainDef/Slot3", "frames 30", "click MainDef/cannonType/current", "frames 30", "click MainDef/types/type2", "frames 10");
        Assert.Equal("restricted", Clip("MainDef/types/type2").currentLabel);
        Assert.Equal("2", Text("MainDef/types/type2/lvl"));
        Assert.Equal(0, Logged("POST /UniverseRush_Flax/rest/slots/setCannonInSlot/"));

        // Picking the first type sends one setCannonInSlot request, puts Cannon1 and its cloned
        // object in the slot, and marks the slot button full.
        Run("click MainDef/types/type1", "frames 30");
        Assert.Equal(1, Logged("POST /UniverseRush_Flax/rest/slots/setCannonInSlot/"));
        AbstractSlotController slot = GameObject.Find("InteractiveObjects/Slot3(Clone)").GetComponent<AbstractSlotController>();
        Assert.Equal(CannonType.Cannon1, slot.currentCannon);
        Assert.Equal("SlotCannon1(Clone)", slot.CurrentCannonObject.name);
        Assert.Equal("full", Clip("MainDef/cannonType/current/btn").currentLabel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AShieldBoostFromTheTotemListActivatesTheTotem()
    {
        Open("DefencePlatform", null, "click MainDef/Shield", "frames 30");
        // The amount shows 2, the first entry of the def boosts that Open set up.
        Assert.Equal("2", Text("MainDef/ShieldTypes/type1/amount"));

        // Two clicks on the same entry activate it: one activateBoost request, active boost 1, the
        // totem's activation time set, and one boost left.
        Run("click MainDef/ShieldTypes/type1", "frames 10", "click MainDef/ShieldTypes/type1", "frames 30");
        Assert.Equal(1, Logged("POST /UniverseRush_Flax/rest/fleet/activateBoost"));
        Assert.Equal(1, AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost);
        Assert.True(Building<TotemSlot1Controller>().lastTimeActive > 0);
        Assert.Equal("active", Clip("MainDef/ShieldTypes/type1").currentLabel);
        Assert.Equal("1", Text("MainDef/ShieldTypes/type1/amount"));
    }

    [Fact]
    public void TheHangarTakesTheFleetTypePickedOnItsScreen()
    {
        Open("DefenceHangar", null, "click Main/specialButton", "frames 60");
        // On entry the first type is selected and the third is locked, with the hangar at level 2.
        Assert.Equal("selected1", Clip("MainHangar/type1").currentLabel);
        Assert.Equal("restricted", Clip("MainHangar/type3").currentLabel);

        // Picking type 2 sends one setHangarFleet request, sets Light2 as the hangar ship and its
        // hologram, and moves the selection from type 1 to type 2.
        Run("click MainHangar/type2", "frames 60");
        Assert.Equal(1, Logged("POST /UniverseRush_Flax/rest/fleet/setHangarFleet/"));
        Assert.Equal(ShipType.Light2, UniverseSystemInfo.hangarShipType);
        Assert.True(Building<HangarController>().GetComponentInChildren<ShipGologramContainer>().Light2.activeSelf);
        Assert.Equal("selected1", Clip("MainHangar/type2").currentLabel);
        Assert.Equal("show", Clip("MainHangar/type1").currentLabel);
    }

    [Fact]
    public void APickIsTrackedWhenTheStoredShipHasNoSlot()
    {
        // With defence fleet type 3 in the data, clicking type 1 and then type 2 still ends with
        // type 2 selected and type 1 back to show.
        Open("DefenceHangar", user => user["userShips"]["defenceFleetType"] = 3, "click Main/specialButton", "frames 60",
            "click MainHangar/type1", "frames 60", "click MainHangar/type2", "frames 60");
        Assert.Equal("show", Clip("MainHangar/type1").currentLabel);
        Assert.Equal("selected1", Clip("MainHangar/type2").currentLabel);
    }
}
