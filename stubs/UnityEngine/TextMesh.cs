// Stands in for the Unity engine's TextMesh: holds its text, draws nothing.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
    }
}
