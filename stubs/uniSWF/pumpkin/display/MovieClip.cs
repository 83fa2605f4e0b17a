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
        private HashSet<string> heads = new HashSet<string>();
        private HashSet<string> waiting = new HashSet<string>();
        private Dictionary<string, MovieClipPlayer.FrameCallback> labelScripts = new Dictionary<string, MovieClipPlayer.FrameCallback>();
        private Dictionary<int, MovieClipPlayer.FrameCallback> frameScripts = new Dictionary<int, MovieClipPlayer.FrameCallback>();
        private int lead = 1;
        private int frame = 1;
        private int lastFrame = 1;
        private int step;
        private int scriptFrame;

        private static Dictionary<string, string[]> timelines = new Dictionary<string, string[]>();

        /// <summary>
        /// The label of the first frame of the child clips whose art labels it, by child name, as the host declares them.
        /// </summary>
        public static readonly Dictionary<string, string> FirstLabels = new Dictionary<string, string>();

        /// <summary>
        /// The children a symbol's art places anew on each labelled frame (symbol name, child names), declared by the host:
        /// a clip entering another label drops them, so the next lookup makes new clips without the old listeners.
        /// </summary>
        public static readonly Dictionary<string, HashSet<string>> FrameChildren = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// uniSWF builds the clip from the symbol's exported art, while this stub makes a blank
        /// clip named by the part after the last colon, with only the labels Timeline registered
        /// for that name.
        /// </summary>
        public MovieClip(string symbol)
        {
            name = symbol.Substring(symbol.LastIndexOf(':') + 1);
            string[] segments;
            if (timelines.TryGetValue(name, out segments))
            {
                foreach (string segment in segments)
                {
                    int frames;
                    if (int.TryParse(segment, out frames))
                    {
                        lead = frames;
                        continue;
                    }
                    string[] segmentLabels = segment.Split(' ');
                    for (int i = 0; i < segmentLabels.Length; i++)
                    {
                        Insert(labels.Count, segmentLabels[i], i == 0);
                    }
                }
            }
        }

        /// <summary>
        /// The stand-in's entry for the missing art: the labels of a symbol's timeline, one string a segment (a label, then
        /// the labels a play runs on into, space-separated; a number first: the unlabelled frames before them); each clip of
        /// the symbol made afterwards has them from the start.
        /// </summary>
        public static void Timeline(string symbol, params string[] segments)
        {
            timelines[symbol] = segments;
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
            get { return LabelAt(frame); }
        }

        public int totalFrames
        {
            get { return Math.Max(lastFrame, lead + labels.Count); }
        }

        public int getTotalFrames()
        {
            return totalFrames;
        }

        public int getFrameLabel(string label)
        {
            return EntryFrame(label, false);
        }

        public void addFrameScript(string label, MovieClipPlayer.FrameCallback callback)
        {
            if (!labels.Contains(label))
            {
                if (step != 0 || scriptFrame != 0)
                {
                    int index = Math.Min(Math.Max(0, frame - lead), labels.Count);
                    while (index < labels.Count && !heads.Contains(labels[index]))
                    {
                        index++;
                    }
                    Insert(index, label, false);
                }
                else
                {
                    Insert(labels.Count, label, labels.Count > 0 && !Continues(label));
                }
                waiting.Add(label);
            }
            labelScripts[label] = callback;
        }

        public void addFrameScript(int frameNumber, MovieClipPlayer.FrameCallback callback)
        {
            Number(frameNumber);
            frameScripts[frameNumber] = callback;
        }

        private string LabelAt(int frameNumber)
        {
            int index = frameNumber - lead - 1;
            return index >= 0 && index < labels.Count ? labels[index] : null;
        }

        private bool StartsSegment(int frameNumber)
        {
            string label = LabelAt(frameNumber);
            return frameNumber == 1 || (label != null && heads.Contains(label));
        }

        private void Number(int frameNumber)
        {
            if (labels.Count == 0)
            {
                lead = Math.Max(lead, frameNumber);
            }
            lastFrame = Math.Max(lastFrame, frameNumber);
        }

        private void Insert(int index, string label, bool head)
        {
            int at = lead + 1 + index;
            if (index < labels.Count)
            {
                frame += frame >= at ? 1 : 0;
                lastFrame += lastFrame >= at ? 1 : 0;
                scriptFrame += scriptFrame >= at ? 1 : 0;
            }
            labels.Insert(index, label);
            if (head)
            {
                heads.Add(label);
            }
        }

        private bool Continues(string label)
        {
            string last = labels[labels.Count - 1];
            if (!labelScripts.ContainsKey(last) || Closes(last))
            {
                return false;
            }
            for (int i = labels.Count - 1; i >= 0; i--)
            {
                if (FirstWord(labels[i]) == FirstWord(label) && !label.StartsWith(labels[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (heads.Contains(labels[i]))
                {
                    break;
                }
            }
            return true;
        }

        private static string FirstWord(string label)
        {
            int length = Math.Min(1, label.Length);
            while (length < label.Length && char.IsLower(label[length]))
            {
                length++;
            }
            return label.Substring(0, length).ToLowerInvariant();
        }

        private static bool Closes(string label)
        {
            return FirstWord(label) == "end"
                || (label.EndsWith("end", StringComparison.OrdinalIgnoreCase) && !char.IsLower(label[label.Length - 3]));
        }

        private int EntryFrame(string label, bool play)
        {
            int index = labels.IndexOf(label);
            if (index < 0)
            {
                index = play ? Orphan(label) : -1;
                if (index < 0)
                {
                    index = labels.Count;
                }
                else
                {
                    heads.Remove(labels[index]);
                }
                Insert(index, label, true);
            }
            return lead + 1 + index;
        }

        private int Orphan(string label)
        {
            int first = -1;
            int partner = -1;
            int closing = -1;
            for (int i = 0; i < labels.Count; i++)
            {
                string script = labels[i];
                if (!waiting.Contains(script) || (i > 0 && !heads.Contains(script)))
                {
                    continue;
                }
                if (Closes(script))
                {
                    closing = closing < 0 ? i : closing;
                }
                else
                {
                    first = first < 0 ? i : first;
                }
                if (script.Length > label.Length && script.EndsWith(label, StringComparison.OrdinalIgnoreCase)
                    && (partner < 0 || script.Length < labels[partner].Length))
                {
                    partner = i;
                }
            }
            return partner >= 0 ? partner : first >= 0 ? first : closing;
        }

        public void gotoAndStop(string label)
        {
            gotoAndStop(EntryFrame(label, false));
        }

        public void gotoAndStop(int frameNumber)
        {
            Number(frameNumber);
            step = 0;
            Enter(frameNumber);
        }

        public void gotoAndPlay(string label)
        {
            gotoAndPlay(EntryFrame(label, true));
        }

        public void gotoAndPlay(int frameNumber)
        {
            Number(frameNumber);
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
            if (step > 0 && (next > totalFrames || StartsSegment(next)) && RunsOnToEnd())
            {
                next = frame + 1;
            }
            else if (next < 1 || next > totalFrames)
            {
                if (!looping)
                {
                    step = 0;
                    return;
                }
                next = step > 0 ? 1 : totalFrames;
            }
            else if (step > 0 && StartsSegment(next))
            {
                step = 0;
                return;
            }
            Enter(next);
            if (step < 0 && StartsSegment(frame))
            {
                step = 0;
            }
        }

        /// <summary>
        /// A segment that runs out on a script that does not close runs on into a closing script (end...) named at rest
        /// before it and not reached yet, which moves there and closes it.
        /// </summary>
        private bool RunsOnToEnd()
        {
            string current = currentLabel;
            int closer = labels.FindIndex(label => waiting.Contains(label) && Closes(label) && !heads.Contains(label));
            if (current == null || closer < 0 || closer > labels.IndexOf(current) || !labelScripts.ContainsKey(current) || Closes(current))
            {
                return false;
            }
            string name = labels[closer];
            int at = lead + 1 + closer;
            labels.RemoveAt(closer);
            frame -= frame > at ? 1 : 0;
            lastFrame -= lastFrame > at ? 1 : 0;
            scriptFrame -= scriptFrame > at ? 1 : 0;
            Insert(labels.IndexOf(current) + 1, name, false);
            return true;
        }

        private void Enter(int frameNumber)
        {
            string before = currentLabel;
            frame = Math.Max(1, frameNumber);
            lastFrame = Math.Max(lastFrame, frame);
            string label = currentLabel;
            HashSet<string> own;
            if (label != before && FrameChildren.TryGetValue(name ?? string.Empty, out own))
            {
                children.FindAll(child => own.Contains(child.name)).ForEach(removeChild);
            }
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
