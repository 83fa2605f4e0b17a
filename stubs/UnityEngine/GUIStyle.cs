// Stands in for the Unity engine's GUIStyle: holds its states, draws nothing.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }
}
