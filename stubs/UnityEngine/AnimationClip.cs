// Stands in for the Unity engine's AnimationClip: a named length of time with its events; it moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public bool legacy;
        private readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public AnimationEvent[] events
        {
            get { return eventList.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            int at = eventList.FindLastIndex(e => e.time <= evt.time) + 1;
            eventList.Insert(at, evt);
        }
    }
}
