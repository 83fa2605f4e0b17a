// Stands in for the uniSWF movie-clip library: the focus event types of text input.
namespace pumpkin.events
{
    public class FocusEvent : CEvent
    {
        public static string FOCUS_IN = "focusIn";
        public static string FOCUS_OUT = "focusOut";

        public FocusEvent(string type) : base(type)
        {
        }
    }
}
