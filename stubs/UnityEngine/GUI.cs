// Stands in for the Unity engine's immediate-mode GUI: draws nothing; keeps the frame's buttons, and a button is pressed
// where the host pressed the screen (EngineHost.PressGUI) for the next OnGUI.
namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>The buttons drawn by the last frame's OnGUI calls.</summary>
        public static readonly System.Collections.Generic.List<Rect> buttons = new System.Collections.Generic.List<Rect>();
        internal static Vector2? press;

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
            return Button(position, text, null);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            buttons.Add(position);
            bool pressed = press.HasValue && position.Contains(press.Value);
            press = pressed ? null : press;
            return pressed;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            return text;
        }
    }
}
