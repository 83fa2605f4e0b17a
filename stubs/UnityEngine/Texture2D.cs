// Stands in for the Unity engine's Texture2D: a blank image, draws nothing.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
