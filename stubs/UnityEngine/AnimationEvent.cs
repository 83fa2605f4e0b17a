// Stands in for the Unity engine's AnimationEvent: a function a clip calls by name at a time, with one parameter.
using System;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;

        internal object ArgumentFor(Type parameter)
        {
            if (parameter == typeof(int))
            {
                return intParameter;
            }
            if (parameter == typeof(float))
            {
                return floatParameter;
            }
            return parameter == typeof(string) ? stringParameter : null;
        }
    }
}
