/*
 * Controller for the defence platform. Start sets its English name, long description, short info
 * and resource type res1 after the base setup. Each upgrade action forwards this controller's
 * runtime type to the matching base Virt method, and ShowInfo opens its popup.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

internal class DefencePlatformController : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = "Defence Platform";
        // Adding a char to a string gives a string, so the two '\n' characters insert a blank line
        // before the note about cannon slots.
        Description = "This huge facility is the ore of your colony defence. It contains slots for cannons. Upgrading will unlock more slots and allow you to become more protected from enemy raids." + '\n' + '\n' + "Cannon slots are could be upgraded as well to unlock new cannon types.";
        resType = ResourseType.res1;
        MiniInfo = "- The core of your colony defence" + '\n' + "- Contains slots for cannons" + '\n' + "- Upgrading will unlock more slots and allow you to become more protected from enemy raids";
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
