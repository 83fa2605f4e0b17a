/*
 * Controller for a research that can be activated. It is tied to ResearchLabController as its
 * related structure. Every upgrade action is keyed by the researchType enum set on the component
 * rather than by the class, so one controller class can serve many researches.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class ActivetedResearchController : AbstractEconomicsObjectController
{
    public ResearchType researchType;
    public bool activeNow = true;

    protected override void Start()
    {
        base.Start();
        relationStructureReference = typeof(ResearchLabController);
    }
    private void Update()
    {

    }

    public override void FinishUpgrade()
    {
        // Passing the enum, not GetType, lets each instance's researchType pick its own upgrade
        // data.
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
