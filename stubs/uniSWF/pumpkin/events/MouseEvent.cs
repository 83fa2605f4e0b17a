// Stands in for the uniSWF movie-clip library: mouse events, which bubble to the parents.
namespace pumpkin.events
{
    public class MouseEvent : CEvent
    {
        public static string CLICK = "click";
        public static string MOUSE_DOWN = "mouseDown";
        public static string MOUSE_UP = "mouseUp";
        public static string MOUSE_ENTER = "mouseEnter";
        public static string MOUSE_LEAVE = "mouseLeave";

        public MouseEvent(string type) : base(type, true)
        {
        }
    }
}
