// Stands in for the tracking SDK: records the sessions and events it is given and sends nothing.
using System.Collections.Generic;

namespace MATSDK
{
    public static class MATBinding
    {
        public static string advertiserId;
        public static string userId;
        public static int sessions;
        public static List<MATEvent> events = new List<MATEvent>();

        public static void Init(string advertiserId, string conversionKey)
        {
            MATBinding.advertiserId = advertiserId;
        }

        public static void SetUserId(string userId)
        {
            MATBinding.userId = userId;
        }

        public static void MeasureSession()
        {
            sessions++;
        }

        public static void MeasureEvent(string eventName)
        {
            events.Add(new MATEvent(eventName));
        }

        public static void MeasureEvent(MATEvent matEvent)
        {
            events.Add(matEvent);
        }
    }
}
