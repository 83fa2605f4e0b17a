/*
 * Controller for a plain research that is tied to ResearchLabController. Every upgrade action
 * passes the component's researchType enum instead of a type, so one class covers many researches.
 */
using Assets.Scripts.PublicEnum;

public class SimpleResearchController : AbstractEconomicsObjectController
{
    public ResearchType researchType;

    protected override void Start()
    {
        base.Start();
        relationStructureReference = typeof(ResearchLabController);
    }
    public override void FinishUpgrade()
    {
        FinishUpgradeVirt(researchType);
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(researchType);
    }

    public override void Upgrade()
    {
        UpgradeVirt(researchType);
    }
    public override void QuickUpgrade()
    {
        QuickUpgradeVirt(researchType);
    }

    public override void ShowInfo()
    {
        gameObject.GetComponent<GenericPopup>().isVisible = true;
    }

    protected override void animate(string type)
    {
    }
}
