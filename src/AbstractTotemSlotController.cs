/*
 * Controller for a totem slot. Start fills in its name, description, request type and resource
 * type after the base setup, and sets MainShipController as its related structure.
 */
using UnityEngine;
using System.Timers;
using Assets.Scripts.PublicEnum;

public class AbstractTotemSlotController : AbstractEconomicsObjectController
{
    /// <summary>
    /// Virtual so that a numbered slot subclass can map the aura onto its own entry of a shared
    /// array.
    /// </summary>
    public virtual ShieldType currentAura { get; set; }
    public GameObject CurrentTotemAuraObject;

	// Use this for initialization
	protected override void Start ()
	{
	    base.Start();
		Name = "totem";
	    Description = "chydo totem";
	    requestType = RequestType.Slots;
	    resType = ResourseType.res1;
	    relationStructureReference = typeof (MainShipController);
        MiniInfo = "mini infa pro totem";
    }

    public override void FinishUpgrade()
    {
        // GetType gives the runtime subclass, such as TotemSlot1Controller, so the upgrade data is
        // looked up under that type and not under this base class.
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
