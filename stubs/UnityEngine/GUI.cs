// Stands in for the Unity engine's immediate-mode GUI: draws nothing, no button is ever pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return false;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            return text;
        }
    }
}
