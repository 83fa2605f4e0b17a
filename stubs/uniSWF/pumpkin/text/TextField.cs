// Stands in for the uniSWF movie-clip library: a text field, which keeps its text (drawn as the screen's text lines).
using System.Text;
using pumpkin.display;

namespace pumpkin.text
{
    public class TextField : DisplayObject
    {
        public string text { get; set; } = "";
        public bool multiline { get; set; }

        internal override void Describe(StringBuilder screen)
        {
            screen.Append(name).Append(" \"").Append(text == null ? "" : text.Replace("\n", "\\n")).Append('"');
        }
    }
}
