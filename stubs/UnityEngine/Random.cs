// Stands in for the Unity engine: Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// Never returns max; Unity's float Range can return it.
			return min + (float)generator.NextDouble() * (max - min);
		}

	}
}
