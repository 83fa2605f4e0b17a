/*
 * Decides whether upgrades, research, ship and cannon builds, quick upgrades and hangar ships are
 * allowed, and opens popup menus that offer to make up what is missing. Most checks read stored
 * resources and coin totals from EntityManager, prices and requirement tables from AdaptersManager
 * and other static tables, and pack the outcome into an UpgradeAnswerAdapter with a flag, a
 * description key or text, and sometimes a required level. Checks that keep going after a failure
 * overwrite the description, so the text shown is the one from the last failing check reached. The
 * ProcessRequest overloads turn a failure into a popup: string requests are matched by substring
 * and routed to the resource overloads, which compute the missing amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.PopupMenu;
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class ConditionsChecker
{
    /// <summary>
    /// Returns true only when the price of the next level is covered by storage for the model's
    /// resource type; a resource type other than res1 or res2 always fails. On failure the reason
    /// goes into the static GUIMain.answerDescription rather than a returned object.
    /// </summary>
    public static bool CheckConditions(AbstractEconomicsObjectModel model, int level)
    {
        var manager = EntityManager.GetInstance();

        // The price is looked up for Level + 1, the level the model would reach, using its runtime
        // type as the key.
        var priceForLevel = AdaptersManager.Instance().UpgradePriceForObjectLevel(model.GetType(), model.Level + 1);

        // Equality passes: a price of 500 against 500 in storage returns true.
        if ((priceForLevel.ResAmount <= manager.TotalR1InStorages && model.controll.resType == ResourseType.res1)
            || (priceForLevel.ResAmount <= manager.TotalR2InStorages &&
                model.controll.resType == ResourseType.res2))
        {
            return true;
        }
        GUIMain.answerDescription = "Not enough resourses (Client)";
        return false;
    }

    /// <summary>
    /// Проверка ресурсов
    /// </summary>
    /// <param name="resource"></param>
    /// <param name="amount"></param>
    /// <returns></returns>
    public static UpgradeAnswerAdapter CheckAvailableResources(ResourseType resource, int amount)
    {
        var result = new UpgradeAnswerAdapter();
        result.mAnswer = true;


        // Resource types other than res1, res2 and res3 fall through with mAnswer still true.
        switch (resource)
        {
            case ResourseType.res1:
                // The amount must not exceed the total, so an amount of 300 with 300 stored passes
                // and 301 fails.
                if (amount > EntityManager.GetInstance()._TotalR1InStorages)
                {
                    result.mAnswerDescription = "Not enough resourses1 (Client)";
                    result.mAnswer = false;
                }
                break;
            case ResourseType.res2:
                if (amount > EntityManager.GetInstance()._TotalR2InStorages)
                {
                    result.mAnswerDescription = "Not enough resourses2 (Client)";
                    result.mAnswer = false;
                }
                break;
            case ResourseType.res3:
                // res3 is checked against the coin total rather than storage.
                if (amount > EntityManager.GetInstance().TotalCoins)
                {
                    result.mAnswerDescription = "Not enough coins (Client)";
                    result.mAnswer = false;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Проверка возможности быстрого улучшения
    /// </summary>
    /// <param name="UpgradeCost"></param>
    /// <returns></returns>
    public static UpgradeAnswerAdapter CheckQuickGrade(int UpgradeCost)
    {
        // This fresh result is replaced by the coin check's result, so its fields only matter
        // through that call.
        var result = new UpgradeAnswerAdapter();
        result.mAnswer = true;

        //Проверка количества кредитов
        result = CheckAvailableResources(ResourseType.res3, UpgradeCost);

        //Проверка наличия рабочих
        var entityManager = EntityManager.GetInstance();
        byte AllCount = AdaptersManager.Instance().InitialInfo.userResources.workers;
        // Free workers are the total workers minus every queued build, research and debris task;
        // for example 3 workers with one build and one research queued leaves 1.
        byte avalibleCount = (byte)(AllCount - entityManager.TaskQueue._buildQueue.Count - entityManager.TaskQueue._researchQueue.Count - entityManager.TaskQueue._debrisQueue.Count);

        // A worker failure overwrites any coin failure text set above.
        if (avalibleCount <= 0) {
            result.mAnswer = false;
            result.mAnswerDescription = "Haven`t available workers (Client)";
        }

        return result;
    }

    /// <summary>
    /// Проверка всех условий для ЗДАНИЙ
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static UpgradeAnswerAdapter CheckAllConditions(AbstractEconomicsObjectModel model, int level)
    {
        // Runs the building checks in a fixed order: resources and free workers record a failure
        // and keep going, then max level, main ship player level and parent structure level each
        // return at once, and dependencies run last. Because of the early returns, a model at max
        // level reports "max" even when resources are also short.
        var result = new UpgradeAnswerAdapter();
        result.mAnswer = true;

        EntityManager entityManager = EntityManager.GetInstance();

        // Uses the next level's price, keyed by the model's runtime type.
        Price priceForLevel = AdaptersManager.Instance().UpgradePriceForObjectLevel(model.GetType(), model.Level + 1);
        //проверка ресурсов
        if (((priceForLevel.ResAmount > entityManager.TotalR1InStorages)
                    && (model.controll.resType == ResourseType.res1))
                || ((priceForLevel.ResAmount > entityManager.TotalR2InStorages)
                    && (model.controll.resType == ResourseType.res2)))
        {
            result.mAnswerDescription = "Not enough resources (Client)";
            result.mAnswer = false;
        }
        //проверка наличия свободных рабочих

        var AllCount = AdaptersManager.Instance().InitialInfo.userResources.workers;
        // Same free worker count as in CheckQuickGrade: total workers minus the three task queues.
        var avalibleCount = (byte)(AllCount - entityManager.TaskQueue._buildQueue.Count - entityManager.TaskQueue._researchQueue.Count - entityManager.TaskQueue._debrisQueue.Count);

        if (avalibleCount == 0)
        {
            result.mAnswerDescription = "Haven`t available workers (Client)";
            result.mAnswer = false;
        }



        // The max level test returns before any level requirement is checked, so the caller sees
        // "max" with no level set.
        if (model.Level >= model.maxLevel)
        {
            result.mAnswerDescription = "max";
            result.mAnswer = false;
            return result;
        }


        if (model.GetType().Equals(typeof(MainShipModel)))
        {
            // For the main ship the next level's blueprint Capacity is read as the required player
            // level and returned in result.level.
            var tmpModel = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(model.GetType(), model.Level + 1) as MainShipModel;
            if (tmpModel.Capacity > UniverseSystemInfo.userLevel)
            {
                result.mAnswerDescription = "needLevel";
                result.mAnswer = false;
                result.level = (int)tmpModel.Capacity;
                return result;
            }
        }
        //проверка восходящей зависимости, верхней структуры
        if (model.controll.relationStructureModel != null)
        {
            // The required level of the parent structure comes from the table for the next level;
            // the check is skipped when the model has no related structure.
            var structureLevel = AdaptersManager.Instance().RequiredLevelForObject(model.GetType(), model.Level + 1);

            if (structureLevel > model.controll.relationStructureModel.Level)
            {
                result.mAnswerDescription = "restricted";
                result.level = structureLevel;
                result.mAnswer = false;
                return result;
            }
        }

        

        
        bool dependLevel = true;
        // Each dependency pairs a component type (Key) with a minimum level (Value); the loop
        // stops at the first dependency that is below its level.
        if (model.Dependencies != null && model.Dependencies.Count > 0)
        {
            for (int i = 0; i < model.Dependencies.Count; i++)
            {
                // The dependency's controller is found among the children of the interactive
                // objects controller by its type.
                var structController = entityManager.InteractiveObjectsController.GetComponentInChildren(model.Dependencies[i].Key);
                var dependencyLevel = structController.GetComponent<AbstractEconomicsObjectController>().Model.Level;

                if (dependencyLevel < model.Dependencies[i].Value)
                {
                    dependLevel = false;
                    break;
                }
            }
        }
        
        // A failed dependency sets a single space as the description.
        if (!dependLevel)
        {
            result.mAnswerDescription = " ";
            result.mAnswer = false;
        }
            

        return result;
    }

    /// <summary>
    /// Проверка доступности КОРАБЛЯ
    /// </summary>
    /// <param name="controll"></param>
    /// <returns></returns>
    public static UpgradeAnswerAdapter Check_AvaliableShip(ShipYardController controll, ShipType shipType)
    {
        UpgradeAnswerAdapter result = new UpgradeAnswerAdapter();
        result.mAnswer = true;

        // Free shipyard space is capacity minus the queued amount; with capacity 10 and 7 queued,
        // a ship needing 4 space fails with "restricted2".
        if (FleetInfo.GetShipCosts(shipType).Space > ((ShipYardModel)controll.Model).Capacity - UniverseSystemInfo.shipYardQueueAmount)
        {
            result.mAnswer = false;
            result.mAnswerDescription = "restricted2";

        }
        // A shipyard level failure overwrites the space failure text with "restricted".
        if (controll.Model.Level < FleetInfo.GetShipRequeredLevel(shipType))
        {
            result.mAnswer = false;
            result.mAnswerDescription = "restricted";

        }
        return result;
        
    }
    /// <summary>
    /// Проверка доступности ЦИТАДЕЛИ
    /// </summary>
    /// <param name="controll"></param>
    /// <returns></returns>
    public static bool Check_AvaliableCannon(AbstractSlotController controll, CannonType cannonType)
    {
        bool result = true;

        // The slot's level must be at least the level the cannon type requires.
        if (controll.Model.Level < CannonInfo.GetCannonRequeredLevel(cannonType))
        {
            result = false;
        }
        return result;

    }
    /// <summary>
    /// Проверка доступности КОРАБЛЯ свойства HANGAR
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static UpgradeAnswerAdapter Check_AvaliableHangarShip(ShipType type)
    {

        UpgradeAnswerAdapter result = new UpgradeAnswerAdapter();
        result.mAnswer = true;

        // Both lookups match the exact runtime type, so a subclass of ShipYardController or
        // HangarController would not be found.
        AbstractEconomicsObjectController shipYardController = BuildManager.buildingObjectControllList.Find((elem) => { return elem.GetType().Equals(typeof(ShipYardController)); });
        AbstractEconomicsObjectController hangarYardController = BuildManager.buildingObjectControllList.Find((elem) => { return elem.GetType().Equals(typeof(HangarController)); });

        // The ship type's integer value is used as the hangar level needed; a type with value 3
        // needs hangar level 3 or more.
        if ((int)type > hangarYardController.Model.Level)
        {
            result.mAnswer = false;
            result.level = (int)type;
            result.mAnswerDescription = I2.Loc.ScriptLocalization.Interface.Requires + "\n" + I2.Loc.ScriptLocalization.Interface.hangar;

        }
        // The shipyard check runs second, so when both fail its level and text replace the
        // hangar's.
        if (FleetInfo.GetShipRequeredLevel(type) > shipYardController.Model.Level)
        {
            result.mAnswer = false;
            result.level = FleetInfo.GetShipRequeredLevel(type);
            result.mAnswerDescription = I2.Loc.ScriptLocalization.Interface.Requires + "\n" + I2.Loc.ScriptLocalization.Names_Infos.Shipyard_name ;

        }
        return result;

    }
    public static float GetGradeTime(AbstractEconomicsObjectModel model)
    {
        return 0;
    }




    internal static UpgradeAnswerAdapter CheckLevelsForResearch(ResearchType selectedResearch)
    {
        UpgradeAnswerAdapter result = new UpgradeAnswerAdapter();
        // Starts as a failure; only a satisfied branch below sets mAnswer to true.
        result.mAnswer = false;
        AbstractEconomicsObjectController ResearchController = EntityManager.GetInstance()._researchManager.controlls[selectedResearch];


        OpenningRestriction openRestriction = ResearchInfo.additionalRestriction[selectedResearch];


        // The lab level needed is read from the research table row at index Level + 1 of the
        // selected research.
        int restrictionLevel = ResearchTable.tables[selectedResearch].ElementAt(ResearchController.Model.Level + 1).restriction;

        // The related structure must exist and reach the restriction level before any extra
        // restriction is checked; otherwise the science lab name and that level are returned.
        if (ResearchController.relationStructureModel != null && ResearchController.relationStructureModel.Level >= restrictionLevel)
        {
            // A null restriction target means the requirement is another research, given by
            // rootResearch and requiredLevel.
            if (openRestriction.restrictionTarget == null)
            {
                AbstractEconomicsObjectController relatedResearchController = EntityManager.GetInstance()._researchManager.controlls[openRestriction.rootResearch];

                if (openRestriction.requiredLevel <= relatedResearchController.Model.Level)
                {
                    result.mAnswer = true;

                }else 
                {
                    result.mAnswerDescription = relatedResearchController.Name;
                    result.level = openRestriction.requiredLevel;
                    
                }
            }else if (openRestriction.restrictionTarget.Equals(typeof(AbstractSlotController)))
            {
                List<AbstractEconomicsObjectController> list = BuildManager.slotObjectControllList;
                // Passes when the highest level among all slot controllers reaches the required
                // level; Max throws on an empty list, so at least one slot controller is expected
                // here.
                if (list != null 
                    && openRestriction.requiredLevel <= list.Select(node => node.Model.Level).Max())
                {
                    result.mAnswer = true;
                }else 
                {
                    result.mAnswerDescription = I2.Loc.ScriptLocalization.Names_Infos.Cannon_slot_name;
                    result.level = openRestriction.requiredLevel;
                }
            }
            else
            {
                // Any other target is a building type, matched by exact runtime type in the
                // building list.
                AbstractEconomicsObjectController relatedBuilding = BuildManager.buildingObjectControllList.Find((listElem) =>
                {
                    return listElem.GetType().Equals(openRestriction.restrictionTarget);
                });
                if (relatedBuilding != null && openRestriction.requiredLevel <= relatedBuilding.Model.Level)
                {
                    result.mAnswer = true;
                }else 
                {
                    result.mAnswerDescription = relatedBuilding.Name;
                    result.level = openRestriction.requiredLevel;
                    
                }

            }


        }else 
        {
            // When the lab is too low, the required level returned is the table's restriction
            // level, not the extra restriction's.
            result.mAnswerDescription = I2.Loc.ScriptLocalization.Names_Infos.Science_lab_name;
            result.level = restrictionLevel;
            
        }
        return result;

    }
    internal static UpgradeAnswerAdapter CheckConditionsForResearch(ResearchType researchType)
    {
        var result = new UpgradeAnswerAdapter();
        result.mAnswer = true;

        AbstractEconomicsObjectController ResearchController = EntityManager.GetInstance()._researchManager.controlls[researchType];

        EntityManager entityManager = EntityManager.GetInstance();

        // The price is taken for the next research level.
        PriseAndTime priceForLevel = AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, ResearchController.Model.Level + 1);



        // The resource to charge depends on the research type; a research priced in any type other
        // than res1 or res2 never fails the resource check here.
        ResourseType priceType = ResearchInfo.resType[researchType];

        //проверка ресурсов
        if (((priceType == ResourseType.res1) && (priceForLevel.res > entityManager.TotalR1InStorages)) ||
            ((priceType == ResourseType.res2) && (priceForLevel.res > entityManager.TotalR2InStorages)))
        {
            result.mAnswerDescription = "Not enough resources (Client)";
            result.mAnswer = false;
        }

        //проверка наличия свободных рабочих
        var AllCount = AdaptersManager.Instance().InitialInfo.userResources.workers;
        var avalibleCount = (byte)(AllCount - entityManager.TaskQueue._buildQueue.Count - entityManager.TaskQueue._researchQueue.Count - entityManager.TaskQueue._debrisQueue.Count);

        // As with buildings, a worker failure overwrites any resource failure text.
        if (avalibleCount == 0)
        {
            result.mAnswerDescription = "Haven`t available workers (Client)";
            result.mAnswer = false;
        }

        return result;

    }

    public static void ProcessRequest(ResourseType resType, int resAmount)
    {
        int lackingCount = 0;
        // This overload finds the popup by searching the scene, while the string overloads take it
        // from the main camera's children.
        var popupMenu = GameObject.FindObjectOfType<PopupMenu>();
        switch (resType)
        {
            case ResourseType.res1:
                // The missing amount is price minus storage; needing 1200 with 900 stored opens
                // the popup asking for 300.
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR1InStorages);
                popupMenu.Open(PopupState.Resource1, lackingCount);

                break;
            case ResourseType.res2:
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR2InStorages);
                popupMenu.Open(PopupState.Resource2, lackingCount);
                break;
            case ResourseType.res3:
                // Coins open the credits popup with no amount.
                popupMenu.Open(PopupState.Credits);
                break;
        }
    }

    public static void ProcessRequest(ResourseType resType, int resAmount, ResourceAction popupType)
    {
        int lackingCount = 0;
        var popupMenu = GameObject.FindObjectOfType<PopupMenu>();
        switch (resType)
        {
            case ResourseType.res1:
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR1InStorages);
                // Same as the first overload but passes the ResourceAction on to the popup.
                popupMenu.Open(PopupState.Resource1, lackingCount, popupType);

                break;
            case ResourseType.res2:
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR2InStorages);
                popupMenu.Open(PopupState.Resource2, lackingCount, popupType);
                break;
            case ResourseType.res3:
                popupMenu.Open(PopupState.Credits);
                break;
        }
    }

    public static void ProcessRequest(ResourseType resType, int resAmount, AbstractEconomicsObjectController controll)
    {
        int lackingCount = 0;
        var popupMenu = GameObject.FindObjectOfType<PopupMenu>();
        switch (resType)
        {
            case ResourseType.res1:
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR1InStorages);
                // Same as the first overload but passes the controller on to the popup.
                popupMenu.Open(PopupState.Resource1, lackingCount, controll);

                break;
            case ResourseType.res2:
                lackingCount = (int)(resAmount - EntityManager.GetInstance().TotalR2InStorages);
                popupMenu.Open(PopupState.Resource2, lackingCount, controll);
                break;
            case ResourseType.res3:
                popupMenu.Open(PopupState.Credits);
                break;
        }
    }

    /// <summary>
    /// picker for building
    /// </summary>
    /// <param name="Request"></param>
    /// <param name="curControll"></param>
    public static void ProcessRequest(string Request, AbstractEconomicsObjectController curControll)
    {
        PopupMenu popupMenu = Camera.main.GetComponentInChildren<PopupMenu>();

        // Substrings are tested in order, so a request containing both "resource" and "coin" takes
        // the resource route, and a request matching none does nothing.
        if (Request.Contains("resource"))
        {
            // The missing amount is worked out against the next level's price through the
            // controller overload.
            Price priceForLevel = AdaptersManager.Instance().UpgradePriceForObjectLevel(curControll.Model.GetType(), curControll.Model.Level + 1);
            ProcessRequest(curControll.resType, priceForLevel.ResAmount, curControll);

        }else if (Request.Contains("coin"))
        {
            popupMenu.Open(PopupState.Credits);
        }
        else if (Request.Contains("workers"))
        {
            popupMenu.Open(PopupState.Engineer);
        }
    }
    /// <summary>
    /// picker for RESEARCH controller
    /// </summary>
    /// <param name="Request"></param>
    /// <param name="curResearch"></param>
    public static void ProcessRequest(string Request, ResearchType curResearch)
    {
        PopupMenu popupMenu = Camera.main.GetComponentInChildren<PopupMenu>();

        if (Request.Contains("resource"))
        {
            AbstractEconomicsObjectController researchController = EntityManager.GetInstance()._researchManager.controlls[curResearch];
            // The research price for the next level is routed through the controller overload with
            // the research controller's resource type.
            PriseAndTime priceForLevel = AdaptersManager.Instance().UpgradePriceForResearchLevel(curResearch, researchController.Model.Level + 1);
            ProcessRequest(researchController.resType, priceForLevel.res, researchController);


        }
        else if (Request.Contains("coin"))
        {
            popupMenu.Open(PopupState.Credits);
        }
        else if (Request.Contains("workers"))
        {
            popupMenu.Open(PopupState.Engineer);
        }
    }

    public static void TryCancel(AbstractEconomicsObjectController cancelControll)
    {
        PopupMenu popupMenu = Camera.main.GetComponentInChildren<PopupMenu>();

        // Opens the cancel popup for the given controller; any cancelling is left to the popup.
        popupMenu.Open(PopupState.Cancel, cancelControll);

    }
    public static void TryChangeShield(int type)
    {
        PopupMenu popupMenu = Camera.main.GetComponentInChildren<PopupMenu>();
        // The shield type number is passed straight to the popup.
        popupMenu.Open(PopupState.ChangeShield, type);

    }

    internal static bool CheckForEmptyFleet()
    {
        bool result = true;


        // Checks ship types with values 1 through 6; the fleet counts as empty only if every one
        // of them has a count of zero.
        for (int i = 0; i < 6; i++)
        {
            if (UniverseSystemInfo.Ships[(ShipType)(i + 1)] > 0)
            {
                result = false;
                break;
            }
        }




        return result;
    }
}
