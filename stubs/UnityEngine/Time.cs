// Stands in for the Unity engine: Time, advanced a fixed step per frame by the host's frame loop.
namespace UnityEngine
{
	public static class Time
	{
		private static float timeScaleValue = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		private static float unscaledTime;
		private static float fixedTime;
		public static float fixedDeltaTime { get; set; }
		/// <summary>
		/// Unlike Unity's wall-clock reading, this is the sum of the host's frame steps, unaffected
		/// by timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value; }
		}

		static Time()
		{
			Reset();
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledTime = 0f;
			fixedTime = 0f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
			timeScaleValue = 1f;
		}

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledTime += step;
			deltaTime = step * timeScaleValue;
			time += deltaTime;
		}

		internal static bool NextFixedStep()
		{
			float step = fixedDeltaTime * timeScaleValue;
			if (step <= 0f || fixedTime + step > time)
			{
				return false;
			}
			fixedTime += step;
			return true;
		}
	}
}
