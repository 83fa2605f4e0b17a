/*
 * Controller for the Deuter Synthes building, which sets only its name after the base setup.
 * Upgrade actions forward its runtime type to the base Virt methods. animate keeps a base loop
 * running and swaps start and out clips on zoom.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class ResourceBase3Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = "Deuter Synthes";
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
        // RB_loop is played on every call, whatever the type, before the zoom clips are handled.
        gameObject.GetComponentInChildren<Animation>().Play("RB_loop");
        if (type == "ZoomIn")
        {
            // The opposite clip is stopped before blending, so start and out never play together.
            gameObject.GetComponentInChildren<Animation>().Stop("RB_out");
            gameObject.GetComponentInChildren<Animation>().Blend("RB_Start");
        }
        else if (type == "ZoomOut")
        {
            gameObject.GetComponentInChildren<Animation>().Stop("RB_Start");
            gameObject.GetComponentInChildren<Animation>().Blend("RB_out");
        }
    }
}
