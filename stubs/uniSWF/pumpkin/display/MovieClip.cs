// Stands in for the uniSWF movie-clip library: a clip of a missing SWF symbol, a blank placeholder with a recorded timeline.
using System;
using System.Collections.Generic;
using System.Text;
using pumpkin.events;
using pumpkin.swf;

namespace pumpkin.display
{
    public class MovieClip : DisplayObjectContainer
    {
        public bool looping { get; set; }

        private List<string> labels = new List<string>();
        private HashSet<string> waiting = new HashSet<string>();
        private Dictionary<string, MovieClipPlayer.FrameCallback> labelScripts = new Dictionary<string, MovieClipPlayer.FrameCallback>();
        private Dictionary<int, MovieClipPlayer.FrameCallback> frameScripts = new Dictionary<int, MovieClipPlayer.FrameCallback>();
        private int frame = 1;
        private int lastFrame = 1;
        private int step;
        private int scriptFrame;

        public MovieClip(string symbol)
        {
            name = symbol.Substring(symbol.LastIndexOf(':') + 1);
        }

        internal MovieClip()
        {
        }

        public int currentFrame
        {
            get { return frame; }
        }

        public string currentLabel
        {
            get { return frame >= 2 && frame - 2 < labels.Count ? labels[frame - 2] : null; }
        }

        public int totalFrames
        {
            get { return Math.Max(lastFrame, labels.Count + 1); }
        }

        public int getTotalFrames()
        {
            return totalFrames;
        }

        public int getFrameLabel(string label)
        {
            int index = labels.IndexOf(label);
            if (index < 0)
            {
                labels.Add(label);
                index = labels.Count - 1;
            }
            return index + 2;
        }

        public void addFrameScript(string label, MovieClipPlayer.FrameCallback callback)
        {
            if (!labels.Contains(label))
            {
                labels.Add(label);
                waiting.Add(label);
            }
            labelScripts[label] = callback;
        }

        public void addFrameScript(int frameNumber, MovieClipPlayer.FrameCallback callback)
        {
            lastFrame = Math.Max(lastFrame, frameNumber);
            frameScripts[frameNumber] = callback;
        }

        private int EntryFrame(string label)
        {
            int index = labels.IndexOf(label);
            if (index < 0)
            {
                index = labels.FindIndex(waiting.Contains);
                if (index < 0)
                {
                    index = labels.Count;
                }
                labels.Insert(index, label);
                if (frame >= index + 2)
                {
                    frame++;
                }
            }
            return index + 2;
        }

        public void gotoAndStop(string label)
        {
            gotoAndStop(EntryFrame(label));
        }

        public void gotoAndStop(int frameNumber)
        {
            step = 0;
            Enter(frameNumber);
        }

        public void gotoAndPlay(string label)
        {
            gotoAndPlay(EntryFrame(label));
        }

        public void gotoAndPlay(int frameNumber)
        {
            step = 1;
            Enter(frameNumber);
        }

        public void play()
        {
            step = 1;
        }

        public void playBackwards()
        {
            step = -1;
        }

        public void stopAll()
        {
            step = 0;
            foreach (DisplayObject child in children)
            {
                MovieClip clip = child as MovieClip;
                if (clip != null)
                {
                    clip.stopAll();
                }
            }
        }

        internal void Advance()
        {
            if (step == 0)
            {
                return;
            }
            int next = frame + step;
            if (next < 1 || next > totalFrames)
            {
                if (!looping)
                {
                    step = 0;
                    return;
                }
                next = step > 0 ? 1 : totalFrames;
            }
            if (next >= 2 && next - 2 < labels.Count)
            {
                step = 0;
            }
            Enter(next);
        }

        private void Enter(int frameNumber)
        {
            frame = Math.Max(1, frameNumber);
            lastFrame = Math.Max(lastFrame, frame);
            string label = currentLabel;
            MovieClipPlayer.FrameCallback callback = null;
            if (label != null)
            {
                waiting.Remove(label);
                labelScripts.TryGetValue(label, out callback);
            }
            if (callback == null)
            {
                frameScripts.TryGetValue(frame, out callback);
            }
            if (callback == null || frame == scriptFrame)
            {
                return;
            }
            int outer = scriptFrame;
            scriptFrame = frame;
            CEvent e = new CEvent("frame");
            e.target = this;
            e.currentTarget = this;
            callback(e);
            scriptFrame = outer;
        }

        internal override void Describe(StringBuilder screen)
        {
            screen.Append(name);
            if (currentLabel != null)
            {
                screen.Append(" [").Append(currentLabel).Append(']');
            }
            else if (frame > 1)
            {
                screen.Append(" [").Append(frame).Append(']');
            }
        }
    }
}
