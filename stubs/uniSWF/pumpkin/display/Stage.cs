// Stands in for the uniSWF movie-clip library: the root of a display list; it plays its clips a frame at a time and prints what it shows.
using System.Collections.Generic;
using System.Text;

namespace pumpkin.display
{
    public class Stage : DisplayObjectContainer
    {
        public object focus { get; set; }

        public Stage()
        {
            name = "stage";
        }

        public string DumpDisplayList()
        {
            StringBuilder screen = new StringBuilder();
            if (visible)
            {
                DescribeChildren(screen, 0);
            }
            return screen.ToString();
        }

        internal void AdvanceFrame()
        {
            List<MovieClip> clips = new List<MovieClip>();
            Collect(this, clips);
            foreach (MovieClip clip in clips)
            {
                clip.Advance();
            }
        }

        private static void Collect(DisplayObjectContainer node, List<MovieClip> clips)
        {
            foreach (DisplayObject child in node.children)
            {
                MovieClip clip = child as MovieClip;
                if (clip != null)
                {
                    clips.Add(clip);
                    Collect(clip, clips);
                }
            }
        }
    }
}
