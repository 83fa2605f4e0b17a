// Stands in for the Unity engine's ParticleSystemSimulationSpace.
namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace
    {
        Local,
        World
    }
}
