// Stands in for the Unity engine's AnimationCurve: an ease-in-out curve between two keys, evaluated for real.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private bool hasKeys;
        private float timeStart;
        private float valueStart;
        private float timeEnd;
        private float valueEnd;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            AnimationCurve curve = new AnimationCurve();
            curve.hasKeys = true;
            curve.timeStart = timeStart;
            curve.valueStart = valueStart;
            curve.timeEnd = timeEnd;
            curve.valueEnd = valueEnd;
            return curve;
        }

        public float Evaluate(float time)
        {
            if (!hasKeys)
            {
                return 0f;
            }
            if (time <= timeStart || timeEnd <= timeStart)
            {
                return time < timeEnd ? valueStart : valueEnd;
            }
            if (time >= timeEnd)
            {
                return valueEnd;
            }
            float t = (time - timeStart) / (timeEnd - timeStart);
            return valueStart + (valueEnd - valueStart) * t * t * (3f - 2f * t);
        }
    }
}
