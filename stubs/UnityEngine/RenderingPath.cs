// Stands in for the Unity engine's RenderingPath.
namespace UnityEngine
{
    public enum RenderingPath
    {
        Forward = 1
    }
}
