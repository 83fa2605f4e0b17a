// Stands in for the uniSWF movie-clip library: the focus event types of text input.
namespace pumpkin.events
{
    public class FocusEvent
    {
        public const string FOCUS_IN = "focusIn";
        public const string FOCUS_OUT = "focusOut";
    }
}
