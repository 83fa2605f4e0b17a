/*
 * Controller for the research lab. Start loads localized texts and sets resource type res1.
 * Upgrade actions forward its runtime type to the base Virt methods. The research controllers name
 * this class as their related structure.
 */
using Assets.Scripts.PublicEnum;
using I2.Loc;
using UnityEngine;

internal class ResearchLabController : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = ScriptLocalization.Names_Infos.Science_lab_name;
        Description = ScriptLocalization.Names_Infos.Science_lab_info;
        resType = ResourseType.res1;
        MiniInfo = ScriptLocalization.Names_Infos.Science_lab_small_info;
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
