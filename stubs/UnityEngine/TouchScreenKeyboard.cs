// Stands in for the Unity engine: TouchScreenKeyboard; it opens active, holding the text it was given, and stays on screen
// until the host types into it (EngineHost.Type: the text typed, then done).
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard shown;

		public bool active { get; set; }
		public string text { get; set; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			shown = new TouchScreenKeyboard { text = text, active = true };
			return shown;
		}
	}
}
