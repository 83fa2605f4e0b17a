/// <summary>
/// Outcomes of a planet event: a defence won or lost, or a planet lost.
/// </summary>
public enum PlanetEventType
{
    defenceSuccess,
    defenceLose,
    planetLost,
    planetLostPlayer
}
