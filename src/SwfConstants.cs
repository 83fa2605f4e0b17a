/// <summary>
/// Holds the integer zero as a named constant for shared use.
/// </summary>
public static class SwfConstants
{
    public const int INT_ZERO = 0;
}
