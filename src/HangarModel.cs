using Assets.Scripts.PublicEnum;

/*
    Classes derived from this class stand for classes representing grade of different hangars and their property at different grades.
 */

public class HangarModel : AbstractBuilding
{
    /// <summary>
    /// The hp argument is stored as Capacity.
    /// </summary>
    public HangarModel(int level, int hp)
    {
        Level = level;
        // ApplyUpgrade copies this value only for the exact HangarModel type.
        Capacity = hp;
    }

    public HangarModel()
        : this(0,0) {
    }

    /*
        Returns model's hangar capacity.            
     */

    public int Capacity { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] {}; }
    }
}
