/*
    Classes derived from this class stand for classes representing grade of different storages and their property at different grades.
 */

public abstract class AbstractStorageModel : AbstractBuilding
{
    public int _Capacity;

    /*
        Creates a new model with given parameters            
     */

    protected AbstractStorageModel(int level, int capacity)
    {
        Level = level;
        Capacity = capacity;
    }

    /*
        Returns model of maximal store of storage.
     */

    public virtual int Capacity
    {
        get { return _Capacity; }
        set { _Capacity = value; }
    }

    public override string[] UpgradingProperties
    {
        // Names Capacity as the property that changes between grades.
        get { return new[] {"Capacity"}; }
    }
}
