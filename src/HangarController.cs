/*
 * Controller for the hangar. Start loads its localized texts through I2.Loc, sets it to Build
 * requests and resource type res1, and sets MainShipController as its related structure. Upgrade
 * actions forward its runtime type to the base Virt methods.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

public class HangarController : AbstractEconomicsObjectController
{
    /// <summary>
    /// Reads and writes the static UniverseSystemInfo.hangarShipType, so every hangar controller
    /// instance shares one ship type value.
    /// </summary>
    public ShipType currentShip
    {
        get { return UniverseSystemInfo.hangarShipType; }
        set { UniverseSystemInfo.hangarShipType = value; }
    }

    protected override void Start()
    {
        base.Start();
        Name = I2.Loc.ScriptLocalization.Names_Infos.Defence_hangar_name;
        Description = I2.Loc.ScriptLocalization.Names_Infos.Defence_hangar_info;
        requestType = RequestType.Build;
        resType = ResourseType.res1;
        MiniInfo = I2.Loc.ScriptLocalization.Names_Infos.Defence_hangar_small_info;

        relationStructureReference = typeof (MainShipController);
    }

    public override void FinishUpgrade()
    {
        FinishUpgradeVirt(GetType());
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(GetType());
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
}
