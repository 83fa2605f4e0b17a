/*
 * Controller for the shipyard. Start loads localized texts, sets resource type res2 and looks up
 * the scene's ship point. Upgrade actions forward its runtime type to the base Virt methods.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

public class ShipYardController : AbstractEconomicsObjectController
{
    public GameObject shipPoint;
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.Shipyard_name;
        // GameObject.Find matches by name among active objects and returns null if none is found,
        // so a missing or inactive "shipPoint" leaves this field null.
        shipPoint = GameObject.Find("shipPoint");
        Description = ScriptLocalization.Names_Infos.Shipyard_info;
        resType = ResourseType.res2;
        MiniInfo = ScriptLocalization.Names_Infos.Shipyard_small_info;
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
