// Stands in for the Unity player's input: runs the host's input commands (frames, click, press, release, tap, gui, drag, pinch, key, type, pause, resume, screen, quit).
using System;
using System.IO;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Runs one text command at a time against EngineHost and writes its replies to the given
    /// writer. Most commands end by stepping frames, so their effects are processed before the next
    /// line is read.
    /// </summary>
    public class Commands
    {
        private readonly TextWriter output;
        /// <summary>
        /// Number of entries in EngineHost.OpenedUrls already printed. Run prints only the entries
        /// past it, so each opened URL is reported once, after the command that opened it.
        /// </summary>
        private int openedUrls;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Runs one input line; false when the line asks to quit.
        /// </summary>
        public bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line does nothing and keeps the loop going.
            if (words.Length == 0)
            {
                return true;
            }
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            int frames;
            switch (words[0])
            {
                case "frames":
                    // A missing or unparsable count runs a single frame. For example, "frames"
                    // steps once and "frames 30" steps 30 times.
                    Frames(int.TryParse(argument, out frames) ? frames : 1);
                    break;
                case "click":
                    // "click" sends down, up and click in that order. "press" and "release" split
                    // that sequence across two commands.
                    Click(argument, MouseEvent.MOUSE_DOWN, MouseEvent.MOUSE_UP, MouseEvent.CLICK);
                    break;
                case "press":
                    Click(argument, MouseEvent.MOUSE_DOWN);
                    break;
                case "release":
                    Click(argument, MouseEvent.MOUSE_UP, MouseEvent.CLICK);
                    break;
                case "tap":
                    Tap(argument);
                    break;
                case "gui":
                    // x is the first part and y is the last part, so doubled spaces do no harm.
                    // For example, "10  20" splits into "10", "" and "20", and the middle empty
                    // part is never parsed.
                    string[] point = argument.Split(' ');
                    EngineHost.PressGUI(float.Parse(point[0]), float.Parse(point[point.Length - 1]));
                    Frames(1);
                    break;
                case "drag":
                    // Expects four numbers, x1 y1 x2 y2: one finger drawn from (x1,y1) to (x2,y2).
                    float[] drag = argument.Split(' ').Select(float.Parse).ToArray();
                    Touches(new[] { new Vector2(drag[0], drag[1]) }, new[] { new Vector2(drag[2], drag[3]) });
                    break;
                case "pinch":
                    float[] pinch = argument.Split(' ').Select(float.Parse).ToArray();
                    // Two fingers sit on a horizontal line through the screen centre, pinch[0]
                    // apart at the start and pinch[1] apart at the end. On an 800×600 screen,
                    // "pinch 100 300" moves them from (350,300) and (450,300) out to (250,300) and
                    // (550,300).
                    Vector2 centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
                    Touches(new[] { centre - Vector2.right * pinch[0] / 2f, centre + Vector2.right * pinch[0] / 2f }, new[] { centre - Vector2.right * pinch[1] / 2f, centre + Vector2.right * pinch[1] / 2f });
                    break;
                case "where":
                    Where(argument);
                    break;
                case "key":
                    KeyCode key;
                    // Matching ignores case, so "escape" finds KeyCode.Escape. Enum.TryParse also
                    // accepts a numeric string as the enum value.
                    if (Enum.TryParse(argument, true, out key))
                    {
                        EngineHost.PressKey(key);
                        Frames(1);
                    }
                    else
                    {
                        output.WriteLine("no key " + argument);
                    }
                    break;
                case "type":
                    // When EngineHost.Type reports false, no frame is run and only the message is
                    // written.
                    if (EngineHost.Type(argument))
                    {
                        Frames(1);
                    }
                    else
                    {
                        output.WriteLine("no keyboard");
                    }
                    break;
                case "pause":
                    // Pause and resume only set the state. Neither steps a frame.
                    EngineHost.Pause(true);
                    break;
                case "resume":
                    EngineHost.Pause(false);
                    break;
                case "screen":
                    Screen();
                    break;
                case "quit":
                    // Returns before the URL loop, so URLs opened by the previous command have
                    // already been printed.
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            for (; openedUrls < EngineHost.OpenedUrls.Count; openedUrls++)
            {
                output.WriteLine("OpenURL " + EngineHost.OpenedUrls[openedUrls]);
            }
            // The game's own quit request ends the input loop as well as the "quit" command does.
            return !EngineHost.QuitRequested;
        }

        /// <summary>
        /// Steps count frames and stops early once a quit is requested. A count of zero or less
        /// runs nothing. Each step is followed by a sleep of at least one millisecond.
        /// </summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
            {
                EngineHost.Step();
                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Fingers down at their points for a frame, moved in 10 frames to theirs, then lifted (drag, pinch).
        /// </summary>
        private static void Touches(Vector2[] from, Vector2[] to)
        {
            // Frames 0 through 10 give 11 held frames: frame 0 is at from and frame 10 is at to.
            // For a finger going from x 0 to x 100, it moves 10 per frame. Finger i is paired with
            // to[i].
            for (int frame = 0; frame <= 10; frame++)
            {
                EngineHost.HoldTouches(from.Select((point, i) => point + (to[i] - point) * (frame / 10f)).ToArray());
                Frames(1);
            }
            // Called with no points, this lifts every finger. One more frame lets the release be
            // processed.
            EngineHost.HoldTouches();
            Frames(1);
        }

        /// <summary>
        /// Only stages that are visible and have at least one child count. They are returned in the
        /// order FindObjectsOfType gives.
        /// </summary>
        private static MovieClipOverlayCameraBehaviour[] Stages()
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(MovieClipOverlayCameraBehaviour)).Cast<MovieClipOverlayCameraBehaviour>().Where(owner => owner.stage.visible && owner.stage.numChildren > 0).ToArray();
        }

        private void Screen()
        {
            // For each stage, prints a header with the owning object's name and then its display
            // list. After all stages, the rectangle of each GUI button is printed.
            foreach (MovieClipOverlayCameraBehaviour owner in Stages())
            {
                output.WriteLine("== " + owner.gameObject.name);
                output.Write(owner.stage.DumpDisplayList());
            }
            foreach (Rect button in GUI.buttons)
            {
                output.WriteLine("GUI button " + button.x + " " + button.y + " " + button.width + " " + button.height);
            }
        }

        /// <summary>
        /// PATH names the clips from a stage's top down, as screen prints them; the first visible match on any stage is
        /// clicked (press: the button goes down and stays; release: it comes up).
        /// </summary>
        private void Click(string path, params string[] types)
        {
            // Path parts are separated by '/', so a clip whose name contains '/' cannot be
            // reached.
            string[] names = path.Split('/');
            foreach (MovieClipOverlayCameraBehaviour owner in Stages())
            {
                DisplayObject found = Find(owner.stage, names, 0);
                if (found != null)
                {
                    foreach (string type in types)
                    {
                        // An exception thrown by a handler is recorded in EngineHost.Exceptions
                        // and logged, and the remaining event types are still dispatched. Program
                        // prints the count of these exceptions at exit.
                        try
                        {
                            found.dispatchEvent(new MouseEvent(type));
                        }
                        catch (Exception e)
                        {
                            EngineHost.Exceptions.Add(e);
                            Debug.LogError(e.ToString());
                        }
                    }
                    // Focus changes only when the clicked object is a TextField.
                    Focus(owner.stage, found as TextField);
                    Frames(1);
                    // Only the first match on the first stage that has one is clicked.
                    return;
                }
            }
            output.WriteLine("no clip " + path);
        }

        /// <summary>
        /// A touched text field takes the stage's focus, as an input field does (FOCUS_IN bubbles to its clips).
        /// </summary>
        private static void Focus(Stage stage, TextField field)
        {
            if (field != null)
            {
                stage.focus = field;
                field.dispatchEvent(new CEvent(FocusEvent.FOCUS_IN, true));
            }
        }

        /// <summary>
        /// Searches depth-first in child order and visits only visible children. If a name matches
        /// but its subtree does not complete the path, the search goes on with later siblings. For
        /// "Menu/Start", a first "Menu" without a "Start" child is passed over and the next "Menu"
        /// is tried. A match that is not a container cannot go deeper.
        /// </summary>
        private static DisplayObject Find(DisplayObjectContainer parent, string[] names, int depth)
        {
            for (int i = 0; i < parent.numChildren; i++)
            {
                DisplayObject child = parent.getChildAt(i);
                if (child.visible && child.name == names[depth])
                {
                    if (depth == names.Length - 1)
                    {
                        return child;
                    }
                    DisplayObject found = child is DisplayObjectContainer ? Find((DisplayObjectContainer)child, names, depth + 1) : null;
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the object up by name and prints its world position.
        /// </summary>
        private void Where(string name)
        {
            GameObject target = GameObject.Find(name);
            output.WriteLine(target == null ? "no object " + name : name + " at " + target.transform.position);
        }

        private void Tap(string name)
        {
            string[] point = name.Split(' ');
            float x, y;
            // Exactly two numbers are taken as screen coordinates, as in "tap 100 200". Anything
            // else is treated as the name of an object, so a name made of two numeric words is
            // read as a point.
            if (point.Length == 2 && float.TryParse(point[0], out x) && float.TryParse(point[1], out y))
            {
                EngineHost.TapAt(x, y);
                // Both a point tap and an object tap run two frames.
                Frames(2);
                return;
            }
            GameObject target = GameObject.Find(name);
            if (target == null)
            {
                output.WriteLine("no object " + name);
                return;
            }
            EngineHost.Tap(target);
            Frames(2);
        }
    }
}
