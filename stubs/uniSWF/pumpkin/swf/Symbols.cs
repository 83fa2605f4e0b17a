// Stands in for the SWF files' art: the symbols the host declares drawn, whose blank clip then has a timeline past frame 1
// (the game takes a one-frame symbol for missing art).
using System.Collections.Generic;

namespace pumpkin.swf
{
    public static class Symbols
    {
        public static readonly HashSet<string> Drawn = new HashSet<string>();
    }
}
