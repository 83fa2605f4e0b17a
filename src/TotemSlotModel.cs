/// <summary>
/// Totem slot model, a SlotModel whose two-argument constructor runs the base default constructor
/// first and then sets level and AddHP itself.
/// </summary>
public class TotemSlotModel : SlotModel
{
    public TotemSlotModel(int level, int hp)
    {
        Level = level;
        AddHP = hp;
    }

    public TotemSlotModel():this(0,0)
    {
    }

    public override string[] UpgradingProperties
    {
        get { return new string[] { }; }
    }
}
