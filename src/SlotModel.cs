/// <summary>
/// Slot model holding a level and an extra hit point value, AddHP, with no upgrading properties.
/// </summary>
public class SlotModel : AbstractBuilding
{
    public SlotModel(int level, int hp)
    {
        Level = level;
        AddHP = hp;
    }

    public SlotModel():this(0,0)
    {
    }

    public int AddHP { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }
}
