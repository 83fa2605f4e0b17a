// Stands in for the Unity engine: Caching (no cache; always ready).
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }

	}
}
