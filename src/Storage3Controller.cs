/*
 * Controller for the Deuter Storage, which sets only its name after the base setup. Upgrade
 * actions forward its runtime type to the base Virt methods.
 */
using UnityEngine;

public class Storage3Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = "Deuter Storage";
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
