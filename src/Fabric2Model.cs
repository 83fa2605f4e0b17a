/*
    Classes derived from this class stand for classes representing grade of different fabrics and their property at different grades.
 */

public class Fabric2Model : AbstractBuilding
{
    /*
        Implements standard constructors for this class  
     */

    public Fabric2Model(int level)
    {
        // Sets Level after the base constructor has set it to 0.
        this.Level = level;
    }

    /// <summary>
    /// The default is level 0.
    /// </summary>
    public Fabric2Model()
        : this(0)
    {
    }

    public override string[] UpgradingProperties
    {
        get { return new string[] {}; }
    }
}
