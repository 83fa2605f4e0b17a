// Stands in for the uniSWF movie-clip library: listeners per event type, dispatch with bubbling to the parents.
using System.Collections.Generic;
using pumpkin.display;

namespace pumpkin.events
{
    public class EventDispatcher
    {
        public delegate void EventCallback(CEvent e);

        private Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

        public void addEventListener(string type, EventCallback callback)
        {
            List<EventCallback> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventCallback>();
                listeners[type] = list;
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        public void removeEventListener(string type, EventCallback callback)
        {
            List<EventCallback> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(callback);
            }
        }

        public void removeAllEventListeners(string type)
        {
            listeners.Remove(type);
        }

        public bool dispatchEvent(CEvent e)
        {
            if (e.target == null)
            {
                e.target = this;
            }
            bool heard = false;
            EventDispatcher node = this;
            while (node != null)
            {
                List<EventCallback> list;
                if (node.listeners.TryGetValue(e.type, out list) && list.Count > 0)
                {
                    e.currentTarget = node;
                    foreach (EventCallback callback in list.ToArray())
                    {
                        callback(e);
                    }
                    heard = true;
                }
                DisplayObject shown = node as DisplayObject;
                node = e.bubbles && shown != null ? shown.parent : null;
            }
            return heard;
        }
    }
}
