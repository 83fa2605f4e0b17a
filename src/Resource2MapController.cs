/*
 * Map controller for resource 2. Start only runs the base setup and sets no texts. Upgrade actions
 * forward its runtime type to the base Virt methods.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class Resource2MapController : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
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
