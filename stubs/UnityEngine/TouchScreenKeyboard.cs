// Stands in for the Unity engine: TouchScreenKeyboard; it opens inactive, holding the text it was given.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public bool active { get; set; }
		public string text { get; set; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}
}
