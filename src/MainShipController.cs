/*
 * Controller for the main ship. Start sets localized texts, leaves it with no related structure,
 * adds a GUIMain component and starts the idle animation. animate swaps between the active and
 * disabled loop clips when the view zooms in or out.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

public class MainShipController : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.Main_ship_name;
        Description = ScriptLocalization.Names_Infos.Main_ship_info;
        resType = ResourseType.res1;
        // Null marks the main ship as having no parent structure; other controllers, such as the
        // hangar and totem slots, point to this class instead.
        relationStructureReference = null;
        gameObject.AddComponent<GUIMain>();
        // The long loop plays, and MS_loop is blended in on top of it.
        GetComponentInChildren<Animation>().Play("MS_loopLong");
        GetComponentInChildren<Animation>().Blend("MS_loop");
    }

    public override void Upgrade()
    {
        UpgradeVirt(GetType());
    }

    public override void QuickUpgrade()
    {
        QuickUpgradeVirt(GetType());
    }

    public override void FinishUpgrade()
    {
        FinishUpgradeVirt(GetType());
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(GetType());
    }

    public override void ShowInfo()
    {
        gameObject.GetComponent<GenericPopup>().isVisible = true;
    }

    protected override void animate(string type)
    {
        // Only "ZoomIn" and "ZoomOut" are handled; any other string leaves the animations
        // unchanged.
        if (type == "ZoomIn")
        {
            // Each branch stops the other loop before blending its own, so the two loops do not
            // play together.
            GetComponentInChildren<Animation>().Stop("MS_loopDisabled");
            GetComponentInChildren<Animation>().Blend("MS_loop");
        }
        else if (type == "ZoomOut")
        {
            GetComponentInChildren<Animation>().Stop("MS_loop");
            GetComponentInChildren<Animation>().Blend("MS_loopDisabled");
        }
    }
}
