/*
 * Controller for the second resource mine. Start loads localized texts and sets resource type
 * res1. Upgrade actions forward its runtime type to the base Virt methods. Zooming in plays a
 * rotate clip and spawns a short-lived effect.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using System;
using UnityEngine;

public class ResourceBase2Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.R2Mine_name;
        Description = ScriptLocalization.Names_Infos.R2Mine_info;
        resType = ResourseType.res1;
        MiniInfo = ScriptLocalization.Names_Infos.R2Mine_small_info;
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
        if (type == "ZoomIn")
        {
            GetComponentInChildren<Animation>().Play("RB2_recycling_RotateDiamond");
            // Spawns the prefab loaded from Resources at this object's position and rotation, and
            // schedules its destruction after 1.6 seconds so the effect does not pile up.
            UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(Resources.Load("e_ResBase2_2"), transform.position, transform.rotation), 1.6f);
        }
        else
        {
            // Any other animation type, including "ZoomOut", does nothing.
            return;
        }
    }
}
