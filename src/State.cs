/// <summary>
/// Whether an object is in its normal state or being upgraded.
/// </summary>
public enum State
{
    NORMAL,
    UPGRADING
}
