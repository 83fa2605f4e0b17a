// Stands in for the uniSWF movie-clip library: the player's frame-script callback type.
using pumpkin.events;

namespace pumpkin.swf
{
    public class MovieClipPlayer
    {
        public delegate void FrameCallback(CEvent e);
    }
}
