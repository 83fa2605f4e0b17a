// Stands in for the Unity engine's MeshRenderer: holds its values, draws nothing.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
