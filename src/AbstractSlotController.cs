/*
 * Controls a cannon slot: it fills in localized texts, upgrades through the base class with
 * requestType Slots charged to res1, and keeps one cannon model as a child matching currentCannon.
 */
using UnityEngine;

/// <summary>
/// Every upgrade action passes this object's runtime type, so that type must be present in the
/// build manager's tables.
/// </summary>
public class AbstractSlotController : AbstractEconomicsObjectController {

    public GameObject CurrentCannonObject;

    /// <summary>
    /// CannonType.Null means an empty slot; any other value picks a prefab by its enum value minus
    /// one.
    /// </summary>
    public virtual Assets.Scripts.PublicEnum.CannonType currentCannon { get; set; }

    protected override void Start()
    {
        base.Start();
        Name = I2.Loc.ScriptLocalization.Names_Infos.Cannon_slot_name;
        Description = I2.Loc.ScriptLocalization.Names_Infos.Cannon_slot_info;
        requestType = Assets.Scripts.PublicEnum.RequestType.Slots;
        resType = Assets.Scripts.PublicEnum.ResourseType.res1;
        relationStructureReference = typeof(MainShipController);
        MiniInfo = I2.Loc.ScriptLocalization.Names_Infos.Cannon_slot_small_info;
        // Runs after base.Start, so a cannon type already set on the object is shown once the slot
        // starts.
        InitCannon();
    }

    public override void FinishUpgrade()
    {
        FinishUpgradeVirt(this.GetType());
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(this.GetType());
    }

    public override void Upgrade()
    {
        UpgradeVirt(GetType());
    }
    public override void QuickUpgrade()
    {
        QuickUpgradeVirt(GetType());
    }

    public override void ShowInfo()
    {
        gameObject.GetComponent<GenericPopup>().isVisible = true;
    }

    protected override void animate(string type)
    {
    }

    public void InitCannon()
    {
        // The old cannon is destroyed first, so repeated calls leave at most one cannon child.
        if (CurrentCannonObject != null)
        {
            Destroy(CurrentCannonObject);
        }
        if (currentCannon != Assets.Scripts.PublicEnum.CannonType.Null)
        {
            // For example, a currentCannon value of 2 takes CannonPref[1] from the CannonContainer
            // found under this slot's parent.
            CurrentCannonObject = Instantiate(transform.parent.GetComponentInChildren<CannonContainer>().CannonPref[((int)currentCannon - 1)], transform.position, transform.rotation) as GameObject;
            CurrentCannonObject.transform.parent = transform;
            // The highlight component is disabled and enabled again once the cannon child exists,
            // and a slot selected in the quick menu is made to blink again.
            GetComponent<HighlightableObject>().enabled = false;
            GetComponent<HighlightableObject>().enabled = true;
            if(QuickMenuHandlerScript.quickMenu.mainMenu.controll == this)
            {
                selectionController.blinking(gameObject);
            }
        }
    }
}
