/// <summary>
/// A plain row of cost, time and output values. The Structure constructor copies everything except
/// bonus, which it sets to 0. The ResearchData constructor copies res, restriction, time and bonus,
/// and zeroes production and capacity. Both set amount to 0, and the empty constructor leaves every
/// field at its default.
/// </summary>
public class PriseAndTime
{
    public int res;
    public int restriction;
    public int time;
    public int production;
    public int capacity;
    public byte amount;
    public float bonus;

    public PriseAndTime()
    {

    }
    public PriseAndTime (Structure.Param param)
    {
        res = param.Res;
        restriction = param.Restriction;
        time = param.Time;
        production = param.Production;
        capacity = param.Capacity;
        amount = 0;
        bonus = 0;
    }

    public PriseAndTime(ResearchData.Param param)
    {
        res = param.Res;
        restriction = param.Restriction;
        time = param.Time;
        production = 0;
        capacity = 0;
        amount = 0;
        bonus = param.Bonus;
    }
}
