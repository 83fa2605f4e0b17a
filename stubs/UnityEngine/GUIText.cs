// Stands in for the Unity engine's GUIText: holds its text, draws nothing.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
