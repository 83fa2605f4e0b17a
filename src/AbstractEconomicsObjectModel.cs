/*
 * Base model for one grade of an economic object. It holds a level, a dependency list, a link to
 * its controller and an upgrade state. ApplyUpgrade checks that the blueprint has this model's
 * exact runtime type and raises this model's level. It then copies the blueprint's grade values
 * for the target's type onto the target, and pushes portal and warfare-center values into
 * UniverseSystemInfo statics. ShowBuilding turns on the initialization scripts under a model's
 * controller object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
    Classes derived from this class stand for different grades of different objects and their property at different grades - e.g. duration of upgrade.
 */
[Serializable]
public abstract class AbstractEconomicsObjectModel
{

    public List<KeyValuePair<Type, int>> Dependencies;
    private Dictionary<Type, Type>.Enumerator schet;
    private Type ter;
    /// <summary>
    /// ShowBuilding reads this field from the model passed to it, so that model's controller must
    /// be set or the call throws a NullReferenceException.
    /// </summary>
    public AbstractEconomicsObjectController controll;

    public abstract string[] UpgradingProperties { get; }

    /*
        Constructs a model with given level.
     */
    protected AbstractEconomicsObjectModel(int level = 0)
    {
        Level = level;
    }


    /*
        Returns model's level            
     */
    public int Level { get; set; }


    public int maxLevel { get; set; }

    /*
        Replaced member attributes of
        Type- derived with proper values from type-non derived.
     */
    public void ApplyUpgrade(AbstractEconomicsObjectModel abstractModelBlueprint, AbstractEconomicsObjectModel type)
    {

        // The blueprint must match this model's exact runtime type, not the target's type; a
        // blueprint of a subclass fails here and reaches the throw below.
        if (abstractModelBlueprint.GetType() == GetType())
        {
            // The level rises on this model while the values below go to the target, so both
            // change together only when the caller passes this model as the target.
            Level++;
            // IsSubclassOf is false for the type itself, so only strict subclasses match; these
            // checks are not exclusive and several blocks can run for one target.
            if (type.GetType().IsSubclassOf(typeof (AbstractResourceBaseModel)))
            {
                ((AbstractResourceBaseModel) type)._ProductionPerHour =
                    ((AbstractResourceBaseModel) abstractModelBlueprint).ProductionPerHour;
                ((AbstractResourceBaseModel) type)._Capacity = ((AbstractResourceBaseModel) abstractModelBlueprint).Capacity;
            }
            if (type.GetType().IsSubclassOf(typeof (AbstractScienceEntity)))
            {}
            if (type.GetType().IsSubclassOf(typeof (AbstractStorageModel)))
            {
                ((AbstractStorageModel) type)._Capacity = ((AbstractStorageModel) abstractModelBlueprint).Capacity;
            }
            // Type.ToString returns the namespace-qualified name, so this string match holds only
            // while the class sits in the global namespace.
            if (type.GetType().ToString().Equals("PortalStationModel"))
            {
                ((PortalStationModel)type).Recharge = ((PortalStationModel)abstractModelBlueprint).Recharge;
                ((PortalStationModel)type).Capacity = ((PortalStationModel)abstractModelBlueprint).Capacity;
                // The new grade is also written to UniverseSystemInfo statics, so code that reads
                // portal capacity and speed from there sees the upgraded values.
                UniverseSystemInfo.portalFleetCapacity = ((PortalStationModel)abstractModelBlueprint).Capacity;
                UniverseSystemInfo.portalSpeed = ((PortalStationModel)abstractModelBlueprint).Recharge;
            }
            if (type.GetType().ToString().Equals("WarfareCenterModel"))
            {
                ((WarfareCenterModel)type).Capacity = ((WarfareCenterModel)abstractModelBlueprint).Capacity;
                // The warfare center's capacity also becomes the global manaPool value.
                UniverseSystemInfo.manaPool = ((WarfareCenterModel)abstractModelBlueprint).Capacity;
            }
            if (type.GetType().ToString().Equals("ShipYardModel"))
            {
                ((ShipYardModel)type).Capacity = ((ShipYardModel)abstractModelBlueprint).Capacity;
            }
            if (type.GetType().ToString().Equals("MainShipModel"))
            {
                ((MainShipModel)type).Slot = ((MainShipModel)abstractModelBlueprint).Slot;
            }
            if (type.GetType().ToString().Equals("SlotModel"))
            {
                ((SlotModel)type).AddHP = ((SlotModel)abstractModelBlueprint).AddHP;
            }
            // Equals is an exact type match, unlike the IsSubclassOf checks, so values are not
            // copied to a subclass of AbstractCivilUpgrades or HangarModel.
            if (type.GetType().Equals(typeof(AbstractCivilUpgrades)))
            {
                ((AbstractCivilUpgrades)(type)).BonusConstant = ((AbstractCivilUpgrades)(abstractModelBlueprint)).BonusConstant;
            }
            if (type.GetType().Equals(typeof(HangarModel)))
            {
                ((HangarModel)(type)).Capacity = ((HangarModel)(abstractModelBlueprint)).Capacity;
            }
            
        }
        else
        {
            // A blueprint of another type throws before any change, so the level and state stay as
            // they were.
            throw new Exception("Object of incompatible type used to upgrade instance of " + GetType().Name);
        }
        // Reached only after a successful copy; state returns to NORMAL whatever it was before.
        state = State.NORMAL;
    }

    public State state = State.NORMAL;

    /*
        Invokes initialiation animation and shows prefab.
     */
    public void ShowBuilding(AbstractEconomicsObjectModel abstractEconomicsObjectModel)
    {
        // Acts on the controller of the model passed in, which need not be this model.
        var controllDialog = abstractEconomicsObjectModel.controll.gameObject;
        if (controllDialog.GetComponentInChildren<Build_Upgrade>() != null)
        {
            // setLevel(1) runs only when a Build_Upgrade component exists on that object or its
            // children.
            controllDialog.GetComponentInChildren<Build_Upgrade>().setLevel(1);
        }
        var initialization = controllDialog.GetComponentsInChildren<Initiate>();
        // Enables every Initiate component found, so their Unity callbacks start running; if none
        // is found the loop does nothing.
        foreach (Initiate initiate in initialization)
        {
            initiate.enabled = true;
        }
    }

}
