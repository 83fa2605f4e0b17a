/*
    Classes derived from this class stand for grade of different buildings and their property at different level.
 */

public abstract class AbstractEngineUpgrades : AbstractScienceEntity
{
    protected AbstractEngineUpgrades(int level)
    {
        Level = level;
    }

    /*
        Bonus of speed on grade
     */
    public float SpeedBonus
    {
        // Grows linearly; for example, level 3 gives 0.3.
        get { return Level*0.1f; }
    }

    /*
        Bonus of consumption on grade
     */
    public float ConsumptionBonus
    {
        // Same linear rule; for example, level 2 gives 0.2.
        get { return Level*0.1f; }
    }

    public override string[] UpgradingProperties
    {
        get { return new string[] {}; }
    }
}
