// Stands in for the uniSWF movie-clip library: an object of the display list (no art: it holds its values, draws nothing).
using System.Collections.Generic;
using System.Text;
using pumpkin.events;
using pumpkin.text;

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        public string name { get; set; }
        public float x { get; set; }
        public float y { get; set; }
        public float scaleX { get; set; } = 1f;
        public float scaleY { get; set; } = 1f;
        public float alpha { get; set; } = 1f;
        public bool visible { get; set; } = true;
        public object userData { get; set; }

        internal DisplayObjectContainer container;

        /// <summary>
        /// The children a symbol's art lacks (symbol name, child names), declared by the host: getChildByName finds none.
        /// </summary>
        public static readonly Dictionary<string, HashSet<string>> Absent = new Dictionary<string, HashSet<string>>();

        public DisplayObjectContainer parent
        {
            get { return container; }
            set
            {
                if (value != null)
                {
                    value.addChild(this);
                }
                else if (container != null)
                {
                    container.removeChild(this);
                }
            }
        }

        /// <summary>
        /// With no matching child, uniSWF returns null, while this stub adds a blank TextField or
        /// MovieClip of that name and returns it as T, unless Absent lists the name under this
        /// object's name.
        /// </summary>
        public T getChildByName<T>(string childName) where T : DisplayObject
        {
            DisplayObjectContainer self = this as DisplayObjectContainer;
            if (self == null)
            {
                return null;
            }
            foreach (DisplayObject child in self.children)
            {
                T found = child as T;
                if (found != null && child.name == childName)
                {
                    return found;
                }
            }
            HashSet<string> absent;
            if (Absent.TryGetValue(name ?? string.Empty, out absent) && absent.Contains(childName))
            {
                return null;
            }
            DisplayObject blank = typeof(T) == typeof(TextField) ? (DisplayObject)new TextField() : new MovieClip();
            blank.name = childName;
            self.addChild(blank);
            string label;
            if (blank is MovieClip && MovieClip.FirstLabels.TryGetValue(childName, out label))
            {
                ((MovieClip)blank).gotoAndStop(label);
            }
            return blank as T;
        }

        internal virtual void Describe(StringBuilder screen)
        {
            screen.Append(name);
        }
    }
}
