/*
 * Keeps the base's economy in one scene object reached through a static instance. On Start it
 * reads the user data from AdaptersManager and, in a fixed order, fills cannon slots, creates
 * researches and buildings, and sets resource totals. It then restores the research, debris and
 * ship build queues, the ships and the achievements, and merges new map and base events into the
 * saved journals. Stored resources are clamped to the storages' summed capacity, and changes to
 * them and to coins are pushed to the quick menu. InitAfterResume empties the queues and runs the
 * same load again without rereading the journal files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using MyClasses;
using UnityEngine;

/// <summary>
/// Hub of the base: builds it from the user data (AdaptersManager.InitialInfo) and keeps the
/// resource totals, coins, tokens and workers. It sits beside BuildManager, Queue, ResearchManager
/// and AchievementManager; BuildManager.Start must run before its Start.
/// </summary>
public class EntityManager : GenericPopup
{
    /// <summary>
    /// Set in Awake; GetInstance returns null until an EntityManager has woken.
    /// </summary>
    private static EntityManager _instance;

    public Queue TaskQueue;
    public BuildManager _buildManager;
    public ResearchManager _researchManager;
    public AchievementManager _achievementManager;

    /// <summary>
    /// These backing fields are public, so writing them directly skips the clamp and quick-menu
    /// update that the properties do.
    /// </summary>
    public float _TotalR1InStorages;
    public float _TotalR2InStorages;
    private float totalCoins;

    public int TotalToken { get; set; }
    public float R1InMine { get; set; }
    public float R2InMine { get; set; }
    public float R3InMine { get; set; }
    public float R1InMap { get; set; }
    public float R2InMap { get; set; }

    public static EntityManager GetInstance()
    {
        return _instance;
    }

    public GameObject InteractiveObjectsController
    {
        get { return container; }
    }

    public float TotalR1InStorages
    {
        get { return _TotalR1InStorages; }
        set
        {
            // Clamps to 0..capacity: with capacity 1000, setting 1200 stores 1000 and setting -50
            // stores 0. With no storages the capacity sum is 0, so every value becomes 0.
            _TotalR1InStorages = Mathf.Clamp(value, 0, TotalR1Capacity);
            // Slot 0 of the quick menu is this resource; R2 uses 1 and coins use 3.
            QuickMenuHandlerScript.quickMenu.ResourceUpdate(0, _TotalR1InStorages, TotalR1Capacity);
        }
    }

    public float TotalR2InStorages
    {
        get { return _TotalR2InStorages; }
        set
        {
            _TotalR2InStorages = Mathf.Clamp(value, 0, TotalR2Capacity);
            QuickMenuHandlerScript.quickMenu.ResourceUpdate(1, _TotalR2InStorages, TotalR2Capacity);
        }
    }

    public float TotalCoins
    {
        get { return totalCoins; }
        set
        {
            // Unlike the stored resources, coins are not clamped.
            totalCoins = value;
            QuickMenuHandlerScript.quickMenu.ResourceUpdate(3, totalCoins);
        }
    }

    public float TotalR1Capacity
    {
        // Summed anew on each read over every Storage1Controller in the building list, so built or
        // upgraded storages count at once.
        get { return BuildManager.buildingObjectControllList.OfType<Storage1Controller>().Sum(storage => ((AbstractStorageModel)storage.Model).Capacity); }
    }

    public float TotalR2Capacity
    {
        get { return BuildManager.buildingObjectControllList.OfType<Storage2Controller>().Sum(storage => ((AbstractStorageModel)storage.Model).Capacity); }
    }

    public bool CanGatherRes1
    {
        // A gather needs at least one whole unit, so 0.9 left in the mine gives false.
        get { return R1InMine >= 1; }
    }

    public bool CanGatherRes2
    {
        get { return R2InMine >= 1; }
    }

    public bool CanGatherRes1Map
    {
        get { return R1InMap >= 1; }
    }

    public bool CanGatherRes2Map
    {
        get { return R2InMap >= 1; }
    }

    private void Awake()
    {
        // The managers are looked up once here and used later without null checks, so they must
        // exist in the scene.
        _instance = this;
        TaskQueue = FindObjectOfType<Queue>();
        _buildManager = FindObjectOfType<BuildManager>();
        _researchManager = FindObjectOfType<ResearchManager>();
        _achievementManager = FindObjectOfType<AchievementManager>();
    }

    protected override void Start()
    {
        base.Start();
        // Passing true makes the first load also read the saved map and base journals from file.
        InitFromAdapter(true);
    }

    /// <summary>
    /// Builds the base anew from the user data that came after a resume or for a visit: the queues
    /// are refilled from the data, existing buildings and researches are updated in place.
    /// </summary>
    public void InitAfterResume()
    {
        // The queues are emptied first because the load appends to them; without this step a
        // resume would double every research, debris and ship task.
        TaskQueue.ClearAllQueue();
        TaskQueue._researchQueue.Clear();
        TaskQueue._debrisQueue.Clear();
        TaskQueue.firstShipNode = null;
        // Also resets the summed ship order time, which InitShipQueue adds to.
        TaskQueue.allShipOrderTime = 0;
        InitFromAdapter(false);
        // The research effect stays shown only while some research is queued after the reload.
        ResearchEffect.Show(TaskQueue._researchQueue.Count > 0);
    }

    /// <summary>
    /// Order matters: slot cannons before the slots start, research levels before the building
    /// models (their capacities read them), storages before the totals they clamp, the player's
    /// level before the saved journal (kept only past level 1) is read.
    /// </summary>
    private void InitFromAdapter(bool readSavedEvents)
    {
        InitialInfoAdapter info = AdaptersManager.Instance().InitialInfo;

        if (info.userCannons != null && info.userCannons.cannonsInSlots != null)
        {
            for (int i = 0; i < ActiveCannon.cannonArray.Length; i++)
            {
                // Slots past the end of the saved list get CannonType.Null: with four slots and
                // two saved cannons, slots 2 and 3 become empty. With no cannon data the slots
                // keep their values.
                ActiveCannon.cannonArray[i] = i < info.userCannons.cannonsInSlots.Length ? info.userCannons.cannonsInSlots[i] : CannonType.Null;
            }
        }

        foreach (ResearchType researchType in Enum.GetValues(typeof(ResearchType)))
        {
            _researchManager.InstantiateResearch(researchType);
        }

        foreach (KeyValuePair<Type, StateForObjects> building in AdaptersManager.Instance().InitialObjectsLevel())
        {
            _buildManager.InstantiateBuilding(building.Key, building.Value);
        }

        ResourceAdapter resources = info.userResources;
        R1InMine = resources.mineMet;
        R2InMine = resources.mineCr;
        R1InMap = resources.mapMet;
        R2InMap = resources.mapCr;
        TotalR1InStorages = resources.met;
        TotalR2InStorages = resources.cr;
        TotalCoins = resources.coins;
        TotalToken = resources.tokens;

        // During a visit the player's own level, rating, league and journals are left untouched.
        if (!UniverseSystemInfo.visit)
        {
            UniverseSystemInfo.SetXPAndLevel(info.level, info.expAmount);
            UniverseSystemInfo.SetRate(info.ratingAmount);
            UniverseSystemInfo.SetLeague(info.league);
            if (readSavedEvents)
            {
                // Only the first load reads the journal files; a resume keeps the journals already
                // in memory and merges into them.
                UniverseSystemInfo.mapPirateEvents = LocalEventSaves.ReadMapEventsFromFile();
                UniverseSystemInfo.mapOpponentEvents = LocalEventSaves.ReadBaseEventsFromFile();
            }
        }

        if (info.activeResearchTasks != null && info.activeResearchTasks.activeResearches != null)
        {
            foreach (ResearchUpgradingInfo research in info.activeResearchTasks.activeResearches)
            {
                TaskQueue.AddToResearchQueue((ResearchType)research.researchType, research.gradeTimeRemaining, research.gradeTime);
            }
        }

        DebrisInfoAdapter debris = AdaptersManager.Instance().Debris;
        if (debris != null && debris.debrisInfo != null)
        {
            // Debris with no time left is not queued; the rest resume with their remaining time
            // against the full time for that debris type.
            foreach (DebrisInfo debrisInfo in debris.debrisInfo.Where(item => item.remTime > 0))
            {
                TaskQueue.AddToDebrisQueue(debrisInfo, debrisInfo.remTime, DebrisParam.GetDebrisTime(debrisInfo.debrisType));
            }
        }

        InitShipsFromAdapter();
        InitShipQueue(info.shipActiveTask);
        InitAchievements();

        if (!UniverseSystemInfo.visit)
        {
            // Each journal is merged and then written back at once, so its file holds the merged
            // list.
            AddNewEvents(UniverseSystemInfo.mapPirateEvents, info.planetRestoreEvents);
            LocalEventSaves.WriteMapEventsToFile(UniverseSystemInfo.mapPirateEvents);
            AddNewEvents(UniverseSystemInfo.mapOpponentEvents, info.opponentEvents);
            LocalEventSaves.WriteBaseEventsToFile(UniverseSystemInfo.mapOpponentEvents);
        }
    }

    /// <summary>
    /// The head ship builds with the time the server has left on it; the rest of the first group and
    /// the other groups wait in order.
    /// </summary>
    private void InitShipQueue(ShipBuildTaskAdapter shipTask)
    {
        // No queue data, or an empty queue, leaves the ship queue as it is.
        if (shipTask == null || shipTask.shipBuildQueue == null || shipTask.shipBuildQueue.Count == 0)
        {
            return;
        }
        for (int i = 0; i < shipTask.shipBuildQueue.Count; i++)
        {
            ShipType shipType = (ShipType)shipTask.shipBuildQueue[i].groupType;
            UnitCosts costs = FleetInfo.GetShipCosts(shipType);
            for (int j = 0; j < shipTask.shipBuildQueue[i].shipsAmount; j++)
            {
                // While there is no head ship, the ship goes in as the head with the server's
                // remaining time in place of its full build time. Every later ship, in group
                // order, is appended with full costs. For groups A×2 and B×1 with 30 s left, the
                // first A builds for 30 s, and the second A and the B wait with their full times.
                if (TaskQueue.firstShipNode == null)
                {
                    TaskQueue.AddFirstToShipQueue(shipType, new UnitCosts(shipTask.firstGroupRemainingTimeSeconds, costs.Cost, costs.Space));
                    // The order time grows by the head ship's full build time, not by the
                    // remaining seconds.
                    TaskQueue.allShipOrderTime += costs.Time;
                }
                else
                {
                    TaskQueue.AddToBuildShipQueue(shipType, costs);
                }
            }
        }
    }

    private static void AddNewEvents(List<MapEvent> events, List<MapEvent> newEvents)
    {
        if (newEvents == null)
        {
            return;
        }
        // New events equal to a known one under EqualsWithOutNew are dropped. The rest go to the
        // front of the journal in their own order. A null list of new events adds nothing.
        events.InsertRange(0, newEvents.Where(newEvent => !events.Any(known => known.EqualsWithOutNew(newEvent))));
    }

    public int GetFreeWorkersAmount()
    {
        // Each build, research and debris task takes one worker: 5 workers with 2 builds, 1
        // research and 1 debris task leave 1 free.
        return AdaptersManager.Instance().InitialInfo.userResources.workers - TaskQueue._buildQueue.Count - TaskQueue._researchQueue.Count - TaskQueue._debrisQueue.Count;
    }

    public void InitShipsFromAdapter()
    {
        UserShipsAmountAdapter userShips = AdaptersManager.Instance().InitialInfo.userShips;
        // The dictionary is replaced, and every ship type starts at 0, so types absent from the
        // data still have a key.
        UniverseSystemInfo.Ships = new Dictionary<ShipType, int>();
        foreach (ShipType shipType in Enum.GetValues(typeof(ShipType)))
        {
            UniverseSystemInfo.Ships[shipType] = 0;
        }
        for (int i = 0; i < userShips.shipsAmount.Length; i++)
        {
            // Array index i holds ship type i + 1, so type 0 is never filled from the data:
            // shipsAmount [4, 2] sets type 1 to 4 and type 2 to 2.
            UniverseSystemInfo.Ships[(ShipType)(i + 1)] = userShips.shipsAmount[i];
        }
        UniverseSystemInfo.hangarShipType = (ShipType)userShips.defenceFleetType;
        // Writes the same counts straight back and refreshes the shipyard panel.
        InitShipsFromCurrentInfo();
    }

    /// <summary>
    /// Takes the ship counts as they are now (after a battle, a finished ship) into the user data
    /// and the shipyard's fleet panel.
    /// </summary>
    public void InitShipsFromCurrentInfo()
    {
        UserShipsAmountAdapter userShips = AdaptersManager.Instance().InitialInfo.userShips;
        for (int i = 0; i < userShips.shipsAmount.Length; i++)
        {
            // Uses the same index-to-type mapping; every type i + 1 must have a key in Ships,
            // which InitShipsFromAdapter ensures.
            userShips.shipsAmount[i] = UniverseSystemInfo.Ships[(ShipType)(i + 1)];
        }
        ShipYardMenu shipYardMenu = FindObjectOfType<ShipYardMenu>();
        // The fleet panel is refreshed only when a shipyard menu exists and its mainClip is set.
        if (shipYardMenu != null && shipYardMenu.mainClip != null)
        {
            shipYardMenu.InitCurrentFleetAmount();
        }
    }

    public void InitAchievements()
    {
        AchievementProgressAdapter progress = AdaptersManager.Instance().InitialInfo.achievements;
        if (progress == null || progress.achievementProgressAdapter == null)
        {
            return;
        }
        foreach (AchievementAdapter item in progress.achievementProgressAdapter)
        {
            AchievementType achievementType;
            // Names that do not parse to an AchievementType, or that the manager has no
            // achievement for, are logged and skipped.
            Achievement achievement = Enum.TryParse(item.achievementName, out achievementType) ? _achievementManager.GetAchievementByType(achievementType) : null;
            if (achievement == null)
            {
                Debug.LogWarning("Unknown achievement " + item.achievementName);
                continue;
            }
            achievement.Opened = item.openStatus;
            achievement.rewardCollected = item.rewardCollected;
            achievement.cathegory = item.cathegory;
            achievement.SetProgress(item.progressIdentifier);
        }
    }

    /// <summary>
    /// Applies the blueprint of each building's own level again, so stats that research scales
    /// (production, capacities) follow a finished research. Level and state stay as they are.
    /// </summary>
    public void UpdateAllBuildingsModel()
    {
        // Covers both the building list and the slot list.
        foreach (AbstractEconomicsObjectController controller in BuildManager.buildingObjectControllList.Concat(BuildManager.slotObjectControllList))
        {
            AbstractEconomicsObjectModel model = controller.Model;
            int level = model.Level;
            State state = model.state;
            // The blueprint is fetched for the model's own type and current level, so the building
            // gains no level.
            model.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(model.GetType(), level), model);
            model.Level = level;
            model.state = state;
        }
    }
}
