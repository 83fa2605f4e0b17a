// Stands in for the SWF files' art: the timelines the host declares for symbols whose art the game needs past frame 1 (it
// takes a one-frame symbol for missing art, and waits for labels a play reaches); by symbol name, each segment's labels
// in order, space-separated.
using System.Collections.Generic;

namespace pumpkin.swf
{
    public static class Symbols
    {
        public static readonly Dictionary<string, string[]> Timelines = new Dictionary<string, string[]>();
    }
}
