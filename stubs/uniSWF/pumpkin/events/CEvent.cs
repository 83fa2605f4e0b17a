// Stands in for the uniSWF movie-clip library: an event sent through the display list.
namespace pumpkin.events
{
    public class CEvent
    {
        public string type;
        public bool bubbles;
        public object target;
        public object currentTarget { get; set; }

        public CEvent(string type) : this(type, false)
        {
        }

        public CEvent(string type, bool bubbles)
        {
            this.type = type;
            this.bubbles = bubbles;
        }
    }
}
