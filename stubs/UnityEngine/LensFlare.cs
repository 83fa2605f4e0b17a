// Stands in for the Unity engine's LensFlare: holds its values, draws nothing.
namespace UnityEngine
{
    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
        public Color color = Color.white;
    }
}
