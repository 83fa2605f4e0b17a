/*
 * Controller for the second resource storage. Start loads localized name, description and short
 * info and sets resource type res1. Upgrade actions forward its runtime type to the base Virt
 * methods, and ShowInfo opens its popup.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

public class Storage2Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.R2Storage_name;
        Description = ScriptLocalization.Names_Infos.R2Storage_info;
        resType = ResourseType.res1;
        MiniInfo = ScriptLocalization.Names_Infos.R2Storage_small_info;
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
