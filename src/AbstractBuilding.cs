/*
    Classes derived from this class stand for grade of different buildings and their property at different level.
 */

public abstract class AbstractBuilding : AbstractEconomicsObjectModel
{
    protected AbstractBuilding(int level) : base(level)
    {
    }

    /// <summary>
    /// Without arguments a building starts at level 0.
    /// </summary>
    protected AbstractBuilding()
        : base(0)
    {
        Level = 0;
    }
}
