/*
 * Controller for the spell factory. Start loads localized texts and sets resource type res2.
 * Upgrade actions forward its runtime type to the base Virt methods. Its model's capacity becomes
 * the global mana pool when an upgrade is applied.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

internal class WarfareCenterController : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.Spell_factory_name;
        Description = ScriptLocalization.Names_Infos.Spell_factory_info;
        resType = ResourseType.res2;
        MiniInfo = ScriptLocalization.Names_Infos.Spell_factory_small_info;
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
