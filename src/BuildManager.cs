/*
 * Creates or refreshes building GameObjects from server level data and links each one into the
 * task queues. Start maps prefab names to three tables keyed by controller type: the prefab, the
 * model type and the server structure name. InstantiateBuilding reuses a child of
 * InteractiveObjectsContainer that already has that controller, or clones the mapped prefab. In
 * both cases it applies the level blueprint, queues production for resource bases and resumes any
 * active upgrade task. Start must run before InstantiateBuilding because the tables are created
 * there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.DataModel;

//
// BuildManager for building creation in the game
//
public class BuildManager : MonoBehaviour
{
    /// <summary>
    /// Parent for every building cloned here, and the place InstantiateBuilding searches for an
    /// existing instance of a controller type.
    /// </summary>
    public GameObject InteractiveObjectsContainer;

    /// <summary>
    /// Controller type to the prefab cloned for it. A type missing here makes InstantiateBuilding
    /// throw KeyNotFoundException when no instance exists yet.
    /// </summary>
    private Dictionary<Type, GameObject> _economicsEntityes;
    /// <summary>
    /// Controller type to model type. The model is built with Activator.CreateInstance, so the type
    /// needs a public parameterless constructor. All eight slot controllers share SlotModel.
    /// </summary>
    public Dictionary<Type, Type> _modelControllerPair;
    /// <summary>
    /// Controller type to the structure name found in activeBuildingsTasks.structureName;
    /// AddCurrentBuildingToQueue matches on it.
    /// </summary>
    public Dictionary<Type, string> _typeControllerPair;
    private GameObject targetRes;
    /// <summary>
    /// Each prefab's name picks its table entry in Start; a name outside the switch is only
    /// printed.
    /// </summary>
    public GameObject[] Prefabs;

    /// <summary>
    /// Controllers of newly cloned non-slot buildings. The list is static, so it outlives this
    /// component, and Start empties it.
    /// </summary>
    public static List<AbstractEconomicsObjectController> buildingObjectControllList
        = new List<AbstractEconomicsObjectController>();

    /// <summary>
    /// Controllers of newly cloned buildings whose controller derives from AbstractSlotController.
    /// </summary>
    public static List<AbstractEconomicsObjectController> slotObjectControllList
        = new List<AbstractEconomicsObjectController>();

    private static Dictionary<string, int> aak;

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a key is added twice, so each prefab name may
    /// appear only once in Prefabs. For example, a prefab named Storage2 registers
    /// Storage2Controller with Storage2Model and CrystallStorage.
    /// </summary>
    private void Start()
    {
        _economicsEntityes = new Dictionary<Type, GameObject>();
        _modelControllerPair = new Dictionary<Type, Type>();
        _typeControllerPair = new Dictionary<Type, string>();
        // Clearing the static lists here drops controllers that an earlier BuildManager
        // registered.
        buildingObjectControllList.Clear();
        slotObjectControllList.Clear();
        foreach (GameObject val in Prefabs)
        {
            switch (val.name)
            {
                case "Mothership":
                    _economicsEntityes.Add(typeof(MainShipController), val);
                    _modelControllerPair.Add(typeof(MainShipController), typeof(MainShipModel));
                    _typeControllerPair.Add(typeof(MainShipController), "MotherShip");
                    break;
                case "ResBase":
                    _economicsEntityes.Add(typeof(ResourceBase1Controller), val);
                    _modelControllerPair.Add(typeof(ResourceBase1Controller), typeof(ResourceBase1Model));
                    _typeControllerPair.Add(typeof(ResourceBase1Controller), "MetallCollector");
                    break;
                case "ResBase2":
                    _economicsEntityes.Add(typeof(ResourceBase2Controller), val);
                    _modelControllerPair.Add(typeof(ResourceBase2Controller), typeof(ResourceBase2Model));
                    _typeControllerPair.Add(typeof(ResourceBase2Controller), "CrystallCollector");
                    break;
                case "ResBase3":
                    _economicsEntityes.Add(typeof(ResourceBase3Controller), val);
                    _modelControllerPair.Add(typeof(ResourceBase3Controller), typeof(ResourceBase3Model));
                    _typeControllerPair.Add(typeof(ResourceBase3Controller), "DeuteriumCollector");
                    break;
                case "Storage":
                    _economicsEntityes.Add(typeof(Storage1Controller), val);
                    _modelControllerPair.Add(typeof(Storage1Controller), typeof(Storage1Model));
                    _typeControllerPair.Add(typeof(Storage1Controller), "MetallStorage");
                    break;
                case "Storage2":
                    _economicsEntityes.Add(typeof(Storage2Controller), val);
                    _modelControllerPair.Add(typeof(Storage2Controller), typeof(Storage2Model));
                    _typeControllerPair.Add(typeof(Storage2Controller), "CrystallStorage");
                    break;
                case "Storage3":
                    _economicsEntityes.Add(typeof(Storage3Controller), val);
                    _modelControllerPair.Add(typeof(Storage3Controller), typeof(Storage3Model));
                    _typeControllerPair.Add(typeof(Storage3Controller), "DeuteriumStorage");
                    break;
                case "Fabric":
                    _economicsEntityes.Add(typeof(Fabric1Controller), val);
                    _modelControllerPair.Add(typeof(Fabric1Controller), typeof(Fabric1Model));
                    _typeControllerPair.Add(typeof(Fabric1Controller), "RoboticFactory");
                    break;
                case "Fabric2":
                    _economicsEntityes.Add(typeof(Fabric2Controller), val);
                    _modelControllerPair.Add(typeof(Fabric2Controller), typeof(Fabric2Model));
                    _typeControllerPair.Add(typeof(Fabric2Controller), "NaniteFactory");
                    break;
                case "ResearchLab":
                    _economicsEntityes.Add(typeof(ResearchLabController), val);
                    _modelControllerPair.Add(typeof(ResearchLabController), typeof(ResearchLabModel));
                    _typeControllerPair.Add(typeof(ResearchLabController), "ResearchLab");
                    break;
                case "ShipYard":
                    _economicsEntityes.Add(typeof(ShipYardController), val);
                    _modelControllerPair.Add(typeof(ShipYardController), typeof(ShipYardModel));
                    _typeControllerPair.Add(typeof(ShipYardController), "ShipYard");
                    break;
                case "PortalStation":
                    _economicsEntityes.Add(typeof(PortalStationController), val);
                    _modelControllerPair.Add(typeof(PortalStationController), typeof(PortalStationModel));
                    _typeControllerPair.Add(typeof(PortalStationController), "PortalStation");
                    break;
                case "DefencePlatform":
                    _economicsEntityes.Add(typeof(DefencePlatformController), val);
                    _modelControllerPair.Add(typeof(DefencePlatformController), typeof(DefencePlatformModel));
                    _typeControllerPair.Add(typeof(DefencePlatformController), "DefencePlatform");
                    break;
                case "WarfareCenter":
                    _economicsEntityes.Add(typeof(WarfareCenterController), val);
                    _modelControllerPair.Add(typeof(WarfareCenterController), typeof(WarfareCenterModel));
                    _typeControllerPair.Add(typeof(WarfareCenterController), "WarfareCenter");
                    break;
                case "Slot1":
                    _economicsEntityes.Add(typeof(Slot1Controller), val);
                    _modelControllerPair.Add(typeof(Slot1Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot1Controller), "Slot1");
                    break;
                case "Slot2":
                    _economicsEntityes.Add(typeof(Slot2Controller), val);
                    _modelControllerPair.Add(typeof(Slot2Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot2Controller), "Slot2");
                    break;
                case "Slot3":
                    _economicsEntityes.Add(typeof(Slot3Controller), val);
                    _modelControllerPair.Add(typeof(Slot3Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot3Controller), "Slot3");
                    break;
                case "Slot4":
                    _economicsEntityes.Add(typeof(Slot4Controller), val);
                    _modelControllerPair.Add(typeof(Slot4Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot4Controller), "Slot4");
                    break;
                case "Slot5":
                    _economicsEntityes.Add(typeof(Slot5Controller), val);
                    _modelControllerPair.Add(typeof(Slot5Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot5Controller), "Slot5");
                    break;
                case "Slot6":
                    _economicsEntityes.Add(typeof(Slot6Controller), val);
                    _modelControllerPair.Add(typeof(Slot6Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot6Controller), "Slot6");
                    break;
                case "Slot7":
                    _economicsEntityes.Add(typeof(Slot7Controller), val);
                    _modelControllerPair.Add(typeof(Slot7Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot7Controller), "Slot7");
                    break;
                case "Slot8":
                    _economicsEntityes.Add(typeof(Slot8Controller), val);
                    _modelControllerPair.Add(typeof(Slot8Controller), typeof(SlotModel));
                    _typeControllerPair.Add(typeof(Slot8Controller), "Slot8");
                    break;
                case "Resource1MapMine":
                    _economicsEntityes.Add(typeof(Resource1MapController), val);
                    _modelControllerPair.Add(typeof(Resource1MapController), typeof(Resource1MapModel));
                    _typeControllerPair.Add(typeof(Resource1MapController), "Resource1MapMine");
                    break;
                case "Resource2MapMine":
                    _economicsEntityes.Add(typeof(Resource2MapController), val);
                    _modelControllerPair.Add(typeof(Resource2MapController), typeof(Resource2MapModel));
                    _typeControllerPair.Add(typeof(Resource2MapController), "Resource2MapMine");
                    break;
                case "DefenceHangar":
                    _economicsEntityes.Add(typeof(HangarController), val);
                    _modelControllerPair.Add(typeof(HangarController), typeof(HangarModel));
                    _typeControllerPair.Add(typeof(HangarController), "DefenceHangar");
                    break;
                case "TotemSlot1":
                    _economicsEntityes.Add(typeof(TotemSlot1Controller), val);
                    _modelControllerPair.Add(typeof(TotemSlot1Controller), typeof(TotemSlotModel));
                    _typeControllerPair.Add(typeof(TotemSlot1Controller), "TotemSlot1");
                    break;
                // Unknown names are reported and skipped, so that prefab gets no entry and
                // InstantiateBuilding cannot clone it.
                default:
                    MonoBehaviour.print("WTF " + val.name);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the GameObject for a controller type, with its model set to state.level and
    /// state.maxLevel. The search covers InteractiveObjectsContainer and its children. A second
    /// call for a type already present updates that building instead of cloning a new one.
    /// </summary>
    public GameObject InstantiateBuilding(Type type, StateForObjects state)
    {
        GameObject val = null;
        if (InteractiveObjectsContainer.GetComponentInChildren(type) != null)
        {
            val = InteractiveObjectsContainer.GetComponentInChildren(type).gameObject;
        }
        if (val == null)
        {
            // Clone path: the controller component is added at run time, so the prefab need not
            // carry it.
            GameObject val2 = UnityEngine.Object.Instantiate<GameObject>(_economicsEntityes[type]);
            val2.transform.parent = InteractiveObjectsContainer.transform;
            val2.AddComponent(type);
            AbstractEconomicsObjectModel abstractEconomicsObjectModel =
                (AbstractEconomicsObjectModel)Activator.CreateInstance(_modelControllerPair[type]);
            // The blueprint for the model type at state.level is applied before Level and maxLevel
            // are set, so the new model starts with the stats of its server level.
            abstractEconomicsObjectModel.
                ApplyUpgrade(
                    AdaptersManager.
                        Instance().
                        UpgradeBlueprintForBuildingFromTable(
                        abstractEconomicsObjectModel.GetType(), state.level), abstractEconomicsObjectModel);
            abstractEconomicsObjectModel.Level = state.level;
            abstractEconomicsObjectModel.maxLevel = state.maxLevel;
            // Only models derived from AbstractResourceBaseModel enter the production queue; 10f
            // is the second argument of that call.
            if ((abstractEconomicsObjectModel.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel))))
            {
                EntityManager.GetInstance().TaskQueue.AddToProductionQueue(abstractEconomicsObjectModel, 10f);
            }
            // The model and the controller are set to reference each other, so either can reach
            // the other later.
            abstractEconomicsObjectModel.controll = val2.GetComponent<AbstractEconomicsObjectController>();
            val2.GetComponent<AbstractEconomicsObjectController>().Model = abstractEconomicsObjectModel;
            // The controller type picks the list: slot controllers go to slotObjectControllList
            // and all other controllers to buildingObjectControllList.
            if ((val2.GetComponent<AbstractEconomicsObjectController>().GetType().IsSubclassOf(typeof(AbstractSlotController))))
            {
                BuildManager.slotObjectControllList.Add(val2.GetComponent<AbstractEconomicsObjectController>());
            }
            else
            {
                BuildManager.buildingObjectControllList.
                    Add(val2.GetComponent<AbstractEconomicsObjectController>());
            }
            // This call may switch the model to UPGRADING, so it must run before the NORMAL check
            // below. A building that is upgrading then skips SetGologramAndColliders.
            AddCurrentBuildingToQueue(type, val2, abstractEconomicsObjectModel);
            if (abstractEconomicsObjectModel.state == State.NORMAL)
            {
                SetGologramAndColliders(type, state.level, val2);
            }
            return val2;
        }
        // Reuse path: the existing model is updated in place, and the controller is not added to
        // either static list again.
        AbstractEconomicsObjectModel abstractEconomicsObjectModel2 =
            val.GetComponent<AbstractEconomicsObjectController>().Model;
        abstractEconomicsObjectModel2.
            ApplyUpgrade(AdaptersManager.Instance().
                UpgradeBlueprintForBuildingFromTable(abstractEconomicsObjectModel2.GetType(), state.level),
                abstractEconomicsObjectModel2);
        abstractEconomicsObjectModel2.Level = state.level;
        abstractEconomicsObjectModel2.maxLevel = state.maxLevel;
        if ((abstractEconomicsObjectModel2.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel))))
        {
            EntityManager.GetInstance().TaskQueue.AddToProductionQueue(abstractEconomicsObjectModel2, 10f);
        }
        // Same order as the clone path: a resumed upgrade sets UPGRADING before the NORMAL check,
        // so that building is not reset.
        AddCurrentBuildingToQueue(type, val, abstractEconomicsObjectModel2);
        if (abstractEconomicsObjectModel2.state == State.NORMAL)
        {
            SetGologramAndColliders(type, state.level, val);
        }
        // Assigns back the same model object the controller already held.
        val.GetComponent<AbstractEconomicsObjectController>().Model = abstractEconomicsObjectModel2;
        return val;
    }

    /// <summary>
    /// Resumes an upgrade the server reports for this building. structureName, gradeTimeRemaining
    /// and gradeTime are parallel arrays read at the same index. Each entry whose name matches the
    /// structure name mapped for type sets the model to UPGRADING and adds a build task with its
    /// remaining and total time. For example, structureName[1] = "ShipYard" with 30 and 120 queues
    /// the ShipYard model with 30 and 120. A null structureName array changes nothing.
    /// </summary>
    private void AddCurrentBuildingToQueue(Type type, GameObject temp, AbstractEconomicsObjectModel model)
    {
        if (AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.structureName != null)
        {
            for (int i = 0; i < AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.structureName.Length; i++)
            {
                // Names that don't match are skipped, and a name listed twice queues the same
                // model twice.
                if (!AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.structureName[i].
                        Equals(_typeControllerPair[type]))
                {
                    continue;
                }
                model.state = State.UPGRADING;
                int num = AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.gradeTimeRemaining[i];
                int num2 = AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.gradeTime[i];
                EntityManager.GetInstance().TaskQueue.AddToBuildQueue(model, num, num2);
                // The Build_Upgrade child is optional; without one, only the task queue is
                // updated.
                if (temp.GetComponentInChildren<Build_Upgrade>() != null)
                {
                    temp.GetComponentInChildren<Build_Upgrade>().
                        Upgrade_and_InitWorkers(temp.GetComponent<AbstractEconomicsObjectController>(),
                            AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.gradeTimeRemaining[i],
                            AdaptersManager.Instance().InitialInfo.activeBuildingsTasks.gradeTimeRemaining[i]);
                }
            }
        }
    }

    /// <summary>
    /// Sets the shown level and turns the building's Initiate components on or off by level. Level
    /// 0 hides the Build_Upgrade visual and disables every Initiate component; any level above 0
    /// enables them all. For example, level 3 calls setLevel(3) and enables every Initiate
    /// component.
    /// </summary>
    private static void SetGologramAndColliders(Type type, int level, GameObject temp)
    {
        if (temp.GetComponentInChildren<Build_Upgrade>() != null)
        {
            temp.GetComponentInChildren<Build_Upgrade>().setLevel(level);
        }
        if (level == 0)
        {
            temp.GetComponentInChildren<Build_Upgrade>().Hide();
        }
        var componentsInChildren = temp.GetComponentsInChildren<Initiate>();
        foreach (Initiate componentsInChild in componentsInChildren)
        {
            if (level > 0)
            {
                componentsInChild.enabled = true;
            }
            else
            {
                componentsInChild.enabled = false;
            }
        }
    }
}
