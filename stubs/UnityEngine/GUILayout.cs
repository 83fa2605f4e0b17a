// Stands in for the Unity engine's GUILayout: draws nothing, no button is ever pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }

        public static bool Button(string text)
        {
            return false;
        }

        public static string TextField(string text, int maxLength)
        {
            return text;
        }
    }
}
