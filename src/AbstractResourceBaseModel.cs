/*
    Classes derived from this class stand for classes representing grade of different objects producing any resourses and their property at different grades.
    abstract as there are some various peculiarities for this class in different implementations
 */

public abstract class AbstractResourceBaseModel : AbstractBuilding
{
    // For precious calculations to collect resources
    public float _ProductionPerHour;

    // Maximal store of resource in the building
    public float _Capacity;


    /*
        Creates a new model with given parameters.            
     */

    protected AbstractResourceBaseModel(int level, int productionPerHour, int capacity)
    {
        // The int arguments are stored as floats.
        Level = level;
        ProductionPerHour = productionPerHour;
        Capacity = capacity;
    }

    /*
        Returns model production per hour.            
     */

    public virtual float ProductionPerHour
    {
        get { return _ProductionPerHour; }
        set { _ProductionPerHour = value; }
    }

    /*
        Returns model capacity        
     */

    public virtual float Capacity
    {
        get { return _Capacity; }
        set { _Capacity = value; }
    }

    /*
        Produces step amount of resources            
     */

    public abstract void Produce(float step);

    public override string[] UpgradingProperties
    {
        // Names ProductionPerHour as the property that changes between grades.
        get { return new[] {"ProductionPerHour"}; }
    }
}
