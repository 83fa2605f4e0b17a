/*
    Classes derived from this class stand for classes representing grade of different defence platforms and their property at different grades.
 */

internal class DefencePlatformModel : AbstractBuilding
{
    /*
        Implements standard constructors for this class            
     */

    public DefencePlatformModel()
    {
        Level = 0;
        Slot = 0;
    }

    /// <summary>
    /// The slot is a byte, so its range is 0 to 255.
    /// </summary>
    public DefencePlatformModel(int level, byte slot)
    {
        Level = level;
        // Stores the slot count given by the caller.
        Slot = slot;
    }

    /*
        Returns and sets model's slot
    */

    public byte Slot { get; set; }

    public override string[] UpgradingProperties
    {
        get { return new string[] {}; }
    }
}
