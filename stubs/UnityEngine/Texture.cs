// Stands in for the Unity engine's Texture: a blank image that holds its size, draws nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }
}
