// Stands in for the uniSWF movie-clip library: mouse events, which bubble to the parents.
namespace pumpkin.events
{
    public class MouseEvent : CEvent
    {
        public const string CLICK = "click";
        public const string MOUSE_DOWN = "mouseDown";
        public const string MOUSE_UP = "mouseUp";
        public const string MOUSE_ENTER = "mouseEnter";
        public const string MOUSE_LEAVE = "mouseLeave";

        public MouseEvent(string type) : base(type, true)
        {
        }
    }
}
