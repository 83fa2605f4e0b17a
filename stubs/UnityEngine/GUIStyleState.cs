// Stands in for the Unity engine's GUIStyleState: holds its background.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
    }
}
