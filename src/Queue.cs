/*
 * Runs the game's timed work queues for building upgrades, debris gathering, resource production,
 * ship construction and research, all driven by Unity's frame Update. Each queue has a delta and a
 * start time: once that delta has elapsed, every node's remaining Time is reduced by the delta,
 * and nodes at or below zero are completed. The queue's delta is then recomputed from the smallest
 * remaining time and its start time is reset. The Add methods first age existing nodes by the time
 * already elapsed, so resetting the start time loses no progress. Ships work differently: one
 * active firstShipNode is built at a time, while _buildShipQueue holds pending orders grouped by
 * type.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using MyClasses;
using System.Collections;
using UnityEngine;
using Assets.Scripts.PublicEnum;
using GlobalMap;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;

/// <summary>
/// Completing a node also changes state outside this class, such as ship counts, XP, achievements,
/// tutorial steps and menus.
/// </summary>
public class Queue : MonoBehaviour {
    private Component questHandler;
    /// <summary>
    /// Pending building and object upgrades; UpdateBuildingNode removes a node once it is
    /// completed.
    /// </summary>
    public List<QueueNode> _buildQueue = new List<QueueNode>();
    public List<ResearchNode> _researchQueue = new List<ResearchNode>();
    /// <summary>
    /// Pending ship orders, one node per type, whose amount counts the ships still waiting. The
    /// ship under construction is held separately in firstShipNode.
    /// </summary>
    public List<ShipNode> _buildShipQueue = new List<ShipNode>();
    /// <summary>
    /// Static, so every Queue instance shares this list; Awake replaces it with a new empty list,
    /// which drops any entries added earlier.
    /// </summary>
    public static List<Queue.ProductionQueueNode> _productionQueue = new List<Queue.ProductionQueueNode>();
    public List<DebrisNode> _debrisQueue;

    /// <summary>
    /// The ship currently under construction, always created with amount 1. While it is null,
    /// Update skips the ship branch entirely.
    /// </summary>
    public ShipNode firstShipNode;

    /// <summary>
    /// For each queue, a delta field holds seconds until its next tick and an iteration start field
    /// holds the Time.time of the last reset. A tick fires once Time.time minus the start is at
    /// least the delta.
    /// </summary>
    public float _buildUpdateDeltaTime;
    public float _buildIterationStartTime;
    private float _buildShipUpdateDeltaTime;
    public float _buildShipIterationStartTime;
    private float _productionUpdateDeltaTime;
    private float _productionIterationStartTime;
    private float _researchUpdateDeltaTime;
    public float _researchIterationStartTime;
    public float _debrisIterationStartTime;
    private float _debrisUpdateDeltaTime;
    /// <summary>
    /// Running sum of ordered ship build times, added to per order and reset to 0 only when the
    /// pending ship list runs empty.
    /// </summary>
    public int allShipOrderTime;

    /// <summary>
    /// Every queue starts with its own initial delta; after the first tick or Add, the recomputed
    /// values replace them.
    /// </summary>
    void Awake() {
        _buildQueue = new List<QueueNode>();
        _buildShipQueue = new List<ShipNode>();
        _productionQueue = new List<Queue.ProductionQueueNode>();
        _researchQueue = new List<ResearchNode>();
        _debrisQueue = new List<DebrisNode>();
        _buildIterationStartTime = Time.time;
        _buildShipIterationStartTime = Time.time;
        _productionIterationStartTime = Time.time;
        _researchIterationStartTime = Time.time;
        _debrisIterationStartTime = Time.time;
        // Initial intervals in seconds: build 100, ship 1000, production 10, research and debris
        // 1000.
        _buildUpdateDeltaTime = 100;
        _buildShipUpdateDeltaTime = 1000;
        _productionUpdateDeltaTime = 10;
        _researchUpdateDeltaTime = 1000;
        _debrisUpdateDeltaTime = 1000;
    }

    /// <summary>
    /// The five queue branches are independent, so several may tick in the same frame.
    /// </summary>
    void Update() {
        if (Time.time - _buildIterationStartTime >= _buildUpdateDeltaTime) {
            // Iterates backwards because UpdateBuildingNode removes the completed node, which
            // leaves the lower indices still to visit unchanged.
            for (int i = _buildQueue.Count - 1; i >= 0; i--) {
                QueueNode queueNode = _buildQueue[i];
                queueNode.Time -= _buildUpdateDeltaTime;
                if (queueNode.Time <= 0) {
                    UpdateBuildingNode(queueNode);
                    print("upgraded");
                }
            }
            UpdateDeltaTime(_buildQueue, ref _buildUpdateDeltaTime, ref _buildIterationStartTime);
        }

        if (Time.time - _debrisIterationStartTime >= _debrisUpdateDeltaTime) {
            for (int i = _debrisQueue.Count - 1; i >= 0; i--) {
                DebrisNode debrisNode = _debrisQueue[i];
                debrisNode.Time -= _debrisUpdateDeltaTime;
                if (debrisNode.Time <= 0) {
                    UpdateDebrisNode(debrisNode);
                    print("upgraded");
                }
            }
            UpdateDeltaTime(_debrisQueue, ref _debrisUpdateDeltaTime, ref _debrisIterationStartTime);
        }


        // Production nodes never complete; each acts as a repeating timer. For a node with Time 5
        // and a delta of 5, the node reaches 0, calls Produce(5) and is reset to 5, so it produces
        // every 5 seconds.
        if (Time.time - _productionIterationStartTime >= _productionUpdateDeltaTime) {            
            foreach (Queue.ProductionQueueNode node in _productionQueue)
            {
                node.Time -= _productionUpdateDeltaTime;
                if (node.Time <= 0)
                {
                    ((AbstractResourceBaseModel)node.NodeObject).Produce(_productionUpdateDeltaTime);
                    // Restarting the timer at the delta keeps the node's Time positive, so
                    // UpdateDeltaTime keeps choosing the same interval.
                    node.Time = _productionUpdateDeltaTime;
                }
            }
            UpdateDeltaTime(_productionQueue, ref _productionUpdateDeltaTime, ref _productionIterationStartTime);
        }

        // Only the active ship counts down; pending orders in _buildShipQueue do not age.
        if (Time.time - _buildShipIterationStartTime >= _buildShipUpdateDeltaTime && firstShipNode != null) {
            ShipNode shipNode = firstShipNode;
            // The subtraction is cast to long, so a fractional delta such as 2.7 takes off 2.
            shipNode.Time -= (long)_buildShipUpdateDeltaTime;
            if (shipNode.Time <= 0) {
                UniverseSystemInfo.Ships[shipNode.shipType]++;

                // During the first-fleet tutorial step 4, the tutorial moves on to step 5 once
                // enough ships of type Light1 exist.
                if ((TutorialBuildingManager.phase == TutorPhase.FirstFleet) && (TutorialBuildingManager.curStepNumber == 4)) 
                {
                    if (UniverseSystemInfo.Ships[ShipType.Light1] >= TutorialBuildingManager.firstFleetCount) 
                    {
                        TutorialBuildingManager.manager.ScriptBuildFleetTutorial(5);
                    }
                }                    

                ShipYardMenu shipyard = UnityEngine.Object.FindObjectOfType<ShipYardMenu>();

                shipyard.InitCurrentFleetAmount();

                if (shipNode.shipType == ShipType.Light1) {
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build20Mosquitos, 1);
                }

                if (shipNode.shipType == ShipType.Light2) {
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build5Paladins, 1);
                }

                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build100000Ships, 1);
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build1000000Ships, 1);
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build10000000Ships, 1);

                // The finished node is dropped right after this, so the decrement affects only
                // that object; pending amounts live in _buildShipQueue.
                shipNode.amount--;
                firstShipNode = null;
                // Clearing firstShipNode first lets FindAndPlaceFirstNode install the next ship,
                // preferring another one of the same type.
                FindAndPlaceFirstNode(shipNode.shipType);

                shipyard.UpdateAllQueueIconAndAmount();
            }
        }
        // Research uses its own UpdateDeltaTime overload, which never lets the delta rise above
        // its current value.
        if (Time.time - _researchIterationStartTime >= _researchUpdateDeltaTime) {
            for (int i = _researchQueue.Count - 1; i >= 0; i--) {
                ResearchNode researchNode = _researchQueue[i];
                // Research Time is a long, so a fractional delta is truncated before it is
                // subtracted.
                researchNode.Time -= (long)_researchUpdateDeltaTime;
                if (researchNode.Time <= 0) {                    
                    UpdateResearchNode(researchNode);
                }
            }
            UpdateDeltaTime(_researchQueue, ref _researchUpdateDeltaTime, ref _researchIterationStartTime);
        }
    }

    /// <summary>
    /// Promotes one pending ship to firstShipNode, choosing the given type if it is pending and
    /// otherwise the entry at index 0. If nothing is pending, it hides the shipyard holograms and
    /// resets allShipOrderTime, leaving firstShipNode null.
    /// </summary>
    private void FindAndPlaceFirstNode(ShipType shipType)
    {
        if (_buildShipQueue.Count > 0)
        {
            int index = FindIndexOfShipType(shipType);
            if (index == -1)
            {
                index = 0;
            }
            // The chosen entry is read before RemoveInBuildShipQueue runs, because that call may
            // delete it when its amount reaches zero.
            AddFirstToShipQueue(_buildShipQueue[index].shipType, FleetInfo.GetShipCosts(_buildShipQueue[index].shipType));
            RemoveInBuildShipQueue(_buildShipQueue[index].shipType);
        }
        else
        {
            // Finds the ShipYardController among the building controllers and takes the hologram
            // container from its children.
            ShipBuildGologramContainer gologram = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipBuildGologramContainer>();
            gologram.HideAllGolo();
            allShipOrderTime = 0;
        }
    }

    /// <summary>
    /// Starts building one ship of the given type, using the cost's Time as its duration. It then
    /// sets the ship delta to that duration and restarts the ship timer.
    /// </summary>
    public void AddFirstToShipQueue(ShipType shipType, UnitCosts shipCosts)
    {
        ShipBuildGologramContainer gologram = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController))).GetComponentInChildren<ShipBuildGologramContainer>();
        gologram.ShowShip(shipType);
        firstShipNode = new ShipNode(shipType, shipCosts.Time, 1);
        UpdateDeltaTimeShip(_buildShipQueue, ref _buildShipUpdateDeltaTime, ref _buildShipIterationStartTime);
    }

    /// <summary>
    /// Adds one order. A type already pending only has its amount raised; otherwise a new node with
    /// amount 1 is added. Both the empty-list branch and the no-match branch add the same new node.
    /// </summary>
    public void AddToBuildShipQueue(ShipType shipType, UnitCosts shipCosts)
    {
        int index = FindIndexOfShipType(shipType);
        allShipOrderTime += shipCosts.Time;
        if (_buildShipQueue.Count > 0)
        {
            if (index == -1)
            {
                _buildShipQueue.Add(new ShipNode(shipType, shipCosts.Time, 1));
            }
            else
            {
                _buildShipQueue[index].amount++;
            }
        }
        else
        {
            _buildShipQueue.Add(new ShipNode(shipType, shipCosts.Time, 1));
        }
    }

    /// <summary>
    /// Takes one unit from the pending entry of the given type and removes the entry when its
    /// amount drops to zero or below. Nothing happens if the type is not pending.
    /// </summary>
    internal void RemoveInBuildShipQueue(ShipType shipType)
    {
        int index = FindIndexOfShipType(shipType);
        if (index != -1)
        {
            _buildShipQueue[index].amount--;
            if (_buildShipQueue[index].amount <= 0)
            {
                _buildShipQueue.Remove(_buildShipQueue[index]);
            }
        }
    }

    /// <summary>
    /// Drops the active ship without crediting it and promotes the next one through
    /// FindAndPlaceFirstNode.
    /// </summary>
    internal void RemoveFirstInBuildShipQueue(ShipType shipType) {
        firstShipNode = null;
        FindAndPlaceFirstNode(shipType);
    }


    /// <summary>
    /// Scans from the end and returns the highest index holding the type, or -1 when there is none.
    /// </summary>
    public int FindIndexOfShipType(ShipType shipType) {
        int result = -1;
        if (_buildShipQueue.Count > 0) {
            for (int i = _buildShipQueue.Count - 1; i >= 0; i--) {
                ShipNode ship = _buildShipQueue[i];
                if (ship.shipType.Equals(shipType)) {
                    result = i;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Refreshes the worker panel; it is called after each change to the build, debris and research
    /// queues.
    /// </summary>
    private void setWorker() {
            QuickMenuHandlerScript.quickMenu.setWorkerPanel();
    }

    /// <summary>
    /// Production nodes already in the list are not aged here before the interval is recomputed.
    /// </summary>
    public void AddToProductionQueue(AbstractEconomicsObjectModel model, float time) {
        _productionQueue.Add(new Queue.ProductionQueueNode(model, time));
        UpdateDeltaTime(_productionQueue, ref _productionUpdateDeltaTime, ref _productionIterationStartTime);
    }

    /// <summary>
    /// Ages every existing node by the time elapsed in the current interval before UpdateDeltaTime
    /// resets the start time. For example, with start 10, now 14 and a node at 20, the node drops
    /// to 16 and start becomes 14.
    /// </summary>
    public void AddToBuildQueue(AbstractEconomicsObjectModel model, float time, int alltime) {
        if (_buildQueue.Count > 0)
        {
            for (int i = _buildQueue.Count - 1; i >= 0; i--) {
                QueueNode iNode = _buildQueue[i];
                // Without this step, the elapsed part of the current interval would be counted
                // again after the reset.
                iNode.Time -= Time.time - _buildIterationStartTime;
            }
        }
        _buildQueue.Add(new QueueNode(model, time, alltime));
        UpdateDeltaTime(_buildQueue, ref _buildUpdateDeltaTime, ref _buildIterationStartTime);
        setWorker();
    }

    public void AddToDebrisQueue(DebrisInfo info, float time, int alltime) {
        if (_debrisQueue.Count > 0) {
            for (int i = _debrisQueue.Count - 1; i >= 0; i--) {
                DebrisNode iNode = _debrisQueue[i];
                iNode.Time -= Time.time - _debrisIterationStartTime;
            }
        }
        _debrisQueue.Add(new DebrisNode(info, time, alltime));
        UpdateDeltaTime(_debrisQueue, ref _debrisUpdateDeltaTime, ref _debrisIterationStartTime);
        setWorker();
    }

    /// <summary>
    /// Follows the same aging rule as AddToBuildQueue, then adds the node and turns the research
    /// effect on.
    /// </summary>
    public void AddToResearchQueue(ResearchType researchType, float time, int alltime) {
        if (_researchQueue.Count > 0)
        {
            for (int i = _researchQueue.Count - 1; i >= 0; i--) {
                ResearchNode iNode = _researchQueue[i];
                // Elapsed time is truncated to whole seconds because node Time is a long.
                iNode.Time -= (long)(Time.time - _researchIterationStartTime);
            }
        }
        Debug.Log(researchType);
        _researchQueue.Add(new ResearchNode(researchType, (long)time, alltime));
        UpdateDeltaTime(_researchQueue, ref _researchUpdateDeltaTime, ref _researchIterationStartTime);
        setWorker();
        ResearchEffect.Show(true);
    }

    public int FindIndexInResearchQueue(ResearchType researchType) {
        int result = -1;
        if (_researchQueue.Count > 0) {
            for (int i = _researchQueue.Count - 1; i >= 0; i--) {
                ResearchNode node = _researchQueue[i];
                if (node.researchType.Equals(researchType)) {
                    result = i;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Removes every node that refers to the given model instance, by reference, with no XP or
    /// upgrade applied.
    /// </summary>
    public void DeleteFromBuildQueue(AbstractEconomicsObjectModel model) {
        for (int i = _buildQueue.Count - 1; i >= 0; i--) {
            QueueNode iNode = _buildQueue[i];
            if (iNode.NodeObject == model) {
                _buildQueue.Remove(iNode);
                setWorker();
                print("cancel");
            }
        }
    }

    /// <summary>
    /// Matches nodes by debrisNum, then clears remTime on the matching entry of the adapter's
    /// debris list, found by IndexOf on the node's own DebrisInfo.
    /// </summary>
    internal void DeleteFromDebrisQueue(DebrisInfo _selectedDebrisData) {
        for (int i = _debrisQueue.Count - 1; i >= 0; i--) {
            DebrisNode iNode = _debrisQueue[i];
            if (iNode.DebrisInfo.debrisNum == _selectedDebrisData.debrisNum) {
                _debrisQueue.Remove(iNode);
                int index = AdaptersManager.Instance().Debris.debrisInfo.IndexOf(iNode.DebrisInfo);
                AdaptersManager.Instance().Debris.debrisInfo[index].remTime = 0;
                setWorker();
                print("cancel");
            }
        }
    }

    /// <summary>
    /// Removes all nodes of the research type and turns the research effect off once the queue is
    /// empty.
    /// </summary>
    internal void DeleteFromResearchQueue(ResearchType researchType) {

        for (int i = _researchQueue.Count - 1; i >= 0; i--)
        {
            ResearchNode iNode = _researchQueue[i];            
                if (iNode.researchType == researchType)
                {
                    _researchQueue.Remove(iNode);
                    setWorker();
                    print("cancel");                    
                }            
        }

        if (_researchQueue.Count == 0) {
            ResearchEffect.Show(false);
        }
    }

    /// <summary>
    /// Completes every node for the model at once, whatever time it has left.
    /// </summary>
    public void UpgradeFromBuildQueue(AbstractEconomicsObjectModel model) {
        for (int i = _buildQueue.Count - 1; i >= 0; i--) {
            QueueNode iNode = _buildQueue[i];
            if (iNode.NodeObject == model) {
                UpdateBuildingNode(iNode);
            }
        }
    }

    /// <summary>
    /// Completes at once every research node of the given type, through the same path a finished
    /// timer uses.
    /// </summary>
    internal void UpgradeFromResearchQueue(ResearchType researchType) {

        for (int i = _researchQueue.Count - 1; i >= 0; i-- )
        {
            ResearchNode iNode = _researchQueue[i];                       
            if (iNode.researchType == researchType)
            {
                UpdateResearchNode( iNode );
            }
        }
    }

    /// <summary>
    /// Completes one build node: it applies the next-level blueprint, runs the hooks for the
    /// model's type, updates visuals and XP, and finally removes the node. After the upgrade, Level
    /// already holds the new level, so every check below sees the new value.
    /// </summary>
    private void UpdateBuildingNode(QueueNode node) {

        //prepare
        Type type = node.NodeObject.GetType();

        //upgrade
        if (type.IsSubclassOf(typeof(AbstractBuilding))) {           

            // Buildings take their blueprint from the building table at Level + 1; other objects
            // use UpgradeBlueprintForObjectLevel further down.
            node.NodeObject.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(type, node.NodeObject.Level + 1), node.NodeObject);

            if (node.NodeObject.Level == 1)
                NewItemManager.ItemChecked(node.NodeObject.controll.GetType().ToString());

            if (type.ToString().Equals("MainShipModel")) {

                NewItemManager.SetAllBuildingsConditions();

                // Raises both resource map buildings to the main ship's new level, not by one step
                // each.
                var item0 = (BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource1MapController))).Model);
                item0.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(item0.GetType(), node.NodeObject.Level), item0);
                var item1 = (BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource2MapController))).Model);
                item1.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(item1.GetType(), node.NodeObject.Level), item1);

                //tutorial
                if ((TutorialBuildingManager.phase == TutorPhase.GradeArk) && (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn))
                {
                    TutorialBuildingManager.manager.ScriptGradeArkTutorial(8);
                }

                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Ark3 , node.NodeObject.Level );
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Ark4, node.NodeObject.Level );

                int slots_amount = ((MainShipModel)node.NodeObject).Slot;
                print("Slot amount " + slots_amount);
                AbstractEconomicsObjectController[] items = BuildManager.slotObjectControllList.ToArray();

                // Raises each of the first Slot entries in the slot controller list from level 0
                // to level 1 and shows it. Slots that are already above 0 are left alone.
                for (int i = 0; i < slots_amount; ++i) {
                    if (items[i].Model.Level == 0) {
                        items[i].Model.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(items[i].Model.GetType(), items[i].Model.Level + 1), items[i].Model);
                        items[i].Model.ShowBuilding(items[i].Model);
                        NewItemManager.SetAllCannonCondition();
                    }
                }

                // Reaching level 4 sets the first totem slot to level 1.
                if (node.NodeObject.Level == 4) {
                    var totem = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(TotemSlot1Controller)));
                    totem.GetComponentInChildren<Build_Upgrade>().setLevel(1);
                }
            }

            if (type.ToString().Equals("ResourceBase1Model")) {

            }

            if (type.ToString().Equals("ResourceBase2Model")) {

            }

            if (type.ToString().Equals("ResearchLabModel")) {
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Lab1 , node.NodeObject.Level );
            }
            
            if (type.Name.Equals("Storage1Model")) {
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.MetallStorage1 , node.NodeObject.Level );

                EntityManager manager = EntityManager.GetInstance();
                manager.TotalR1InStorages = manager.TotalR1InStorages;

                // The first level of a storage starts every transport animation assigned to that
                // storage.
                if (node.NodeObject.Level == 1)
                {
                    TransportContainer trans = FindObjectOfType<TransportContainer>();
                    hoMove[] clips = trans.transportForStorage1;
                    for (int i = 0; i < clips.Length; i++)
                    {
                        clips[i].StartMove();
                    }                    
                }

            }
            if (type.Name.Equals("Storage2Model")) {

                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.CrystallStorage1 , node.NodeObject.Level );

                EntityManager manager = EntityManager.GetInstance();
                manager.TotalR2InStorages = manager.TotalR2InStorages;

                if (node.NodeObject.Level == 1)
                {
                    TransportContainer trans = FindObjectOfType<TransportContainer>();
                    hoMove[] clips = trans.transportForStorage2;
                    for (int i = 0; i < clips.Length; i++)
                    {
                        clips[i].StartMove();
                    }                    
                }

            }
            if (type.ToString().Equals("ShipYardModel")) {
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Shipyard2 , node.NodeObject.Level );

                NewItemManager.SetAllShipsCondition();

                NewItemManager.SetAllShipsHangarCondition();

                // This tutorial condition repeats for the warfare center, portal station and
                // resource base types. Each moves the building tutorial to step 7 once the finish
                // button is active.
                if (((TutorialBuildingManager.phase <= TutorPhase.Mine2)) && (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn))
                {
                    TutorialBuildingManager.manager.ScriptBuildingTutorial(7);
                }
            }
            if (type.ToString().Equals("HangarModel")) {
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Hangar1, node.NodeObject.Level );
                NewItemManager.SetAllShipsHangarCondition();
            }
            if (type.ToString().Equals("WarfareCenterModel")) {

                if (((TutorialBuildingManager.phase <= TutorPhase.Mine2)) && (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn))
                {
                    TutorialBuildingManager.manager.ScriptBuildingTutorial(7);
                }
            }
            if (type.ToString().Equals("PortalStationModel"))
            {
                AchievementManager.achieveManager.SetProgressToAchievement( AchievementType.Portal2, node.NodeObject.Level );

                if (((TutorialBuildingManager.phase <= TutorPhase.Mine2)) && (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn))
                {
                    TutorialBuildingManager.manager.ScriptBuildingTutorial(7);
                }
            }
            if (type.IsSubclassOf(typeof(AbstractResourceBaseModel)))
            {
                if (((TutorialBuildingManager.phase <= TutorPhase.Mine2)) && (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn))
                {
                    TutorialBuildingManager.manager.ScriptBuildingTutorial(7);
                }
            } 
            if (type.ToString().Equals("SlotModel"))
            {                
                NewItemManager.SetAllCannonCondition();

                UnityEngine.Object.FindObjectOfType<DefencePlatformSpecialMenu>().TimerUpgradeSlot();
            }
        }
        else
        {            
            node.NodeObject.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForObjectLevel(type, node.NodeObject.Level + 1), node.NodeObject);
        }

        //visualize
        if (!type.IsSubclassOf(typeof(AbstractScienceEntity))) {
            // Non-science objects show their new level, and they are made visible when they first
            // reach level 1.
            node.NodeObject.controll.GetComponentInChildren<Build_Upgrade>().setLevel(node.NodeObject.Level);
            if (node.NodeObject.Level == 1) {
                node.NodeObject.ShowBuilding(node.NodeObject);
            }
        }

        // The research lab menu is refreshed when its special clip is in the current stage,
        // because building levels can change what research is available.
        ResearchLabMenu researchLab = UnityEngine.Object.FindObjectOfType<ResearchLabMenu>();
        if (researchLab.mainClip.OurStage.contains(researchLab.mainClip.researchLabSpecial))
        {
            researchLab.UpdateAfterFinishUpgrade(ResearchType.Common1);
        }               
        NewItemManager.SetAllResearchCondition();

        //XP update
        int restictrionLabLevel = AdaptersManager.Instance().RequiredLevelForObject(type, node.NodeObject.Level);
        // XP comes from the node's total duration and the level that the object's new level
        // requires.
        int XP = Converter.TimeToXP((int)node.AllTime, restictrionLabLevel);
        UniverseSystemInfo.AddXP(XP);

        // The node is removed last, so the hooks above still run with a node that is in the queue.
        _buildQueue.Remove(node);
        setWorker();
        QuickMenuHandlerScript.quickMenu.GetComponent<MainShopMenu>().RefreshShopBtnIndicator();        
    }

    /// <summary>
    /// Completes a debris node: it adds the type's coin reward, finishes gathering on the map
    /// object, removes the node and plays the collect sound.
    /// </summary>
    private void UpdateDebrisNode(DebrisNode node) {
        int reward = DebrisParam.GetDebrisReward(node.DebrisInfo.debrisType);
        EntityManager.GetInstance().TotalCoins += reward;
        GMController manager = UnityEngine.Object.FindObjectOfType(typeof(GMController)) as GMController;
        // GMController.debrisPos is indexed in the same order as the adapter's debrisInfo list, so
        // this index picks the matching map object.
        int index = AdaptersManager.Instance().Debris.debrisInfo.IndexOf(node.DebrisInfo);
        GMDebrisController currentDebrisItem = manager.debrisPos[index].GetComponent<GMDebrisController>();
        currentDebrisItem.FinishGathering();
        _debrisQueue.Remove(node);
        setWorker();
        AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Collect3DebrisField, 1);
        AudioListSystem.container.Play(AudioListSystem.container.creditCollect);
    }

    /// <summary>
    /// Completes a research node. Only SimpleResearchController models are upgraded and have their
    /// level recorded. Afterwards all building models, storages and the lab menu are refreshed, and
    /// XP is granted.
    /// </summary>
    private void UpdateResearchNode(ResearchNode node) {

        AbstractEconomicsObjectController controller = ResearchManager.researchManager.controlls[node.researchType];
        AbstractEconomicsObjectModel model = controller.Model;
        // Compares the exact runtime type, so subclasses of SimpleResearchController do not take
        // this branch.
        if (controller.GetType().Equals(typeof(SimpleResearchController))) {
            model.ApplyUpgrade(AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(node.researchType, model.GetType(), model.Level + 1), model);

            UniverseSystemInfo.researchsLevels[node.researchType] = ((AbstractCivilUpgrades)model).Level;
        }

        if (node.researchType.Equals(ResearchType.Common8)) {

            // The bonus at the current Common8 level, truncated to int, gives curArea, and the
            // bonus at the next level gives nextArea.
            float nextValue = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common8, UniverseSystemInfo.researchsLevels[ResearchType.Common8]).bonus;
            int curArea = (int)nextValue;
            float nextNextValue = AdaptersManager.Instance().UpgradePriceForResearchLevel(ResearchType.Common8, UniverseSystemInfo.researchsLevels[ResearchType.Common8] + 1).bonus;
            int nextArea = (int)nextNextValue;
            UnityEngine.Debug.Log("!!!!!!!! You can buy up to " + curArea + " systems");


            GMController gmController = UnityEngine.Object.FindObjectOfType<GMController>();
            for (int i = 0; i < gmController._allSolarSystems.Count; ++i) {
                {
                    // System i is examined only if number i - 1 is in the investigated list. With
                    // curArea 3 and nextArea 5, such systems 0 to 2 become buyable, while 3 and 4
                    // only raise an update event.
                    if (AdaptersManager.Instance().mapInfo_AA.investigatedSystemNumbers.Contains(i - 1)) {
                        if (i < curArea && gmController._allSolarSystems[i].SolarSystemData != null) {
                            gmController._allSolarSystems[i].SolarSystemData.ChangeIsCanBuyStatus(true);
                        }

                        if (i >= curArea && i < nextArea && gmController._allSolarSystems[i].SolarSystemData != null) {
                            gmController._allSolarSystems[i].SolarSystemData.CallUpdateDataEvent();
                        }
                    }
                }
            }
        }

        if (node.researchType.Equals(ResearchType.Common3)) {
        }

        if (node.researchType.Equals(ResearchType.Common5)) {
            AchievementManager.achieveManager.SetProgressToAchievement(AchievementType.Vault1, model.Level);
        }

        if (node.researchType.Equals(ResearchType.Attack1)) {
        }

        if (node.researchType.Equals(ResearchType.Attack4)) {
        }

        if (node.researchType.Equals(ResearchType.Defence4)) {
        }

        if (node.researchType.Equals(ResearchType.Warfare1)) {
        }

        if (node.researchType.Equals(ResearchType.Warfare2)) {

        }

        // Research can change building stats, so all building models and both storage totals are
        // refreshed.
        EntityManager.GetInstance().UpdateAllBuildingsModel();
        
        EntityManager manager1 = EntityManager.GetInstance();
        manager1.TotalR1InStorages = manager1.TotalR1InStorages;
        EntityManager manager2 = EntityManager.GetInstance();
        manager2.TotalR2InStorages = manager2.TotalR2InStorages;
        
        ResearchLabMenu researchLab = UnityEngine.Object.FindObjectOfType<ResearchLabMenu>();        
        researchLab.UpdateAfterFinishUpgrade(node.researchType);

        //XP update
        int templevel = ResearchTable.tables[node.researchType].ElementAt(model.Level).restriction;
        // The restriction is read from the table entry at the model's new Level, combined with the
        // node's needTime.
        int XP = Converter.TimeToXP((int)node.needTime, templevel);
        UniverseSystemInfo.AddXP(XP);

        // When the last research node is removed, the research effect is turned off.
        _researchQueue.Remove(node);
        setWorker();
        if (_researchQueue.Count == 0) {
            ResearchEffect.Show(false);
        }

        print("upgraded");
    }

    /// <summary>
    /// The new delta is the smallest remaining time, capped at 100 by the extra value. For example,
    /// times 40 and 250 give 40, and an empty queue gives 100. A negative minimum becomes 1, but 0
    /// is kept, so the next frame ticks at once and completes that node.
    /// </summary>
    void UpdateDeltaTime(List<QueueNode> queue, ref float delta, ref float startTime) {
        delta = queue.Select(node => node.Time).Concat(new float[] { 100 }).Min();
        if (delta < 0)
            delta = 1;
        startTime = Time.time;
    }

    void UpdateDeltaTime(List<DebrisNode> queue, ref float delta, ref float startTime) {
        delta = queue.Select(node => node.Time).Concat(new float[] { 100 }).Min();
        if (delta < 0)
            delta = 1;
        startTime = Time.time;
    }

    void UpdateDeltaTime(List<Queue.ProductionQueueNode> queue, ref float delta, ref float startTime) {
        delta = queue.Select(node => node.Time).Concat(new float[] { 100 }).Min();
        if (delta < 0)
            delta = 1;
        startTime = Time.time;
    }

    /// <summary>
    /// The ship delta follows only the active ship's remaining time, and nothing changes while no
    /// ship is active.
    /// </summary>
    void UpdateDeltaTimeShip(List<ShipNode> queue, ref float delta, ref float startTime) {
        if (firstShipNode != null)
        {
            delta = firstShipNode.Time;
            if (delta < 0)
                delta = 1;
            startTime = Time.time;
        }
    }

    /// <summary>
    /// The current delta takes part in the minimum, so this overload can never raise the research
    /// interval. An empty queue keeps the last value, and a zero or negative result becomes 1.
    /// </summary>
    void UpdateDeltaTime(List<ResearchNode> queue, ref float delta, ref float startTime) {
        delta = queue.Select(node => (float)node.Time).Concat(new float[] { delta }).Min();
        if (delta <= 0)
            delta = 1;
        startTime = Time.time;
    }


    /// <summary>
    /// Pairs a model with its remaining production time; Update casts NodeObject to
    /// AbstractResourceBaseModel before calling Produce.
    /// </summary>
    public class ProductionQueueNode {
        public AbstractEconomicsObjectModel NodeObject;
        public float Time;
        public ProductionQueueNode(AbstractEconomicsObjectModel model, float time) {
            NodeObject = model;
            Time = time;
        }
    }

    /// <summary>
    /// Scans backwards without breaking, so the result is the lowest index holding the model, or -1
    /// when there is none.
    /// </summary>
    public int getNumberInQueue(AbstractEconomicsObjectModel model) {
        int result = -1;
        for (int i = _buildQueue.Count - 1; i >= 0; i--) {
            QueueNode iNode = _buildQueue[i];
            if (iNode.NodeObject == model) {
                result = i;
            }
        }
        return result;
    }

    /// <summary>
    /// Counts non-science and science nodes in the build queue, then returns free workers in
    /// element 0 and always 0 in element 1.
    /// </summary>
    public List<int> getAvaliableWorkerAndScientistInQueue() {
        List<int> resultList = new List<int>();
        resultList.Add(0);
        resultList.Add(0);
        for (int i = _buildQueue.Count - 1; i >= 0; i--) {
            QueueNode iNode = _buildQueue[i];
            if (!iNode.NodeObject.GetType().IsSubclassOf(typeof(AbstractScienceEntity))) {
                resultList[0]++;
            }
            else
            {
                resultList[1]++;
            }
        }

        // Every build node uses one worker whatever its kind. With 3 workers, one building node
        // and one science node, the result is [1, 0].
        resultList[0] = AdaptersManager.Instance().InitialInfo.userResources.workers - (resultList[0] + resultList[1]);
        resultList[1] = 0;

        return resultList;
    }

    /// <summary>
    /// Returns the remaining time of the highest-index build node whose exact type matches, or 0 if
    /// none matches.
    /// </summary>
    internal float getTimeForTask(System.Type type3)
    {
        float result = 0;

        for (int i = _buildQueue.Count - 1; i >= 0; i--)
        {
            QueueNode iNode = _buildQueue[i];

            if (iNode.NodeObject.GetType().Equals(type3))
            {
                // Subtracts the time elapsed since the last tick. With Time 50, start 100 and now
                // 112, the result is 38.
                result = iNode.Time - (Time.time - _buildIterationStartTime);
                break;
            }            
        }
       
        return result;
    }

    /// <summary>
    /// Clears the build, pending ship and production lists. The research and debris queues and
    /// firstShipNode are left as they are.
    /// </summary>
    internal void ClearAllQueue()
    {
        _buildQueue.Clear();
        _buildShipQueue.Clear();
        _productionQueue.Clear();
    }
}
