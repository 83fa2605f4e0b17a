/// <summary>
/// Nested enum whose only member, LightFighter, is fixed at 1.
/// </summary>
public static class Enumchic
{
    public enum AvailableShipTypes
    {
        LightFighter = 1
    }
}
