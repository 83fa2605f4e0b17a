// Stands in for the Unity engine: Screen, a 2048 x 1536 display.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 2048; } }
		public static int height { get { return 1536; } }
		public static float dpi { get { return 264f; } }
		public static int sleepTimeout { get; set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}
	}
}
