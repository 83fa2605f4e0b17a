/*
    Classes derived from this class stand for grade of different buildings and their property at different level.
 */

public class AbstractCivilUpgrades : AbstractScienceEntity
{
    /// <summary>
    /// Stores the level and bonus.
    /// </summary>
    public AbstractCivilUpgrades(int level,float bonusConstant)
    {
        Level = level;
        BonusConstant = bonusConstant;
    }

    /// <summary>
    /// The default is level 0 with a zero bonus.
    /// </summary>
    public AbstractCivilUpgrades()
        : this(0,0)
    {

    }

    /// <summary>
    /// ApplyUpgrade copies this value only when the runtime type is exactly AbstractCivilUpgrades,
    /// not a subclass.
    /// </summary>
    public float BonusConstant { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] {}; }
    }

}
