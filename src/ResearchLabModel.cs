/// <summary>
/// Research lab model starting at level 0 with no upgrading properties.
/// </summary>
class ResearchLabModel : AbstractBuilding
{
    public ResearchLabModel()
        : base(0)
    {
    }
    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }
}
