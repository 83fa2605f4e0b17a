/*
 * Controller for the Robotics Factory. After the base setup it sets only the name. Each upgrade
 * action passes its runtime type to the matching base Virt method, and ShowInfo shows the
 * GenericPopup on the same object.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class Fabric1Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = "Robotics Factory"; 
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
