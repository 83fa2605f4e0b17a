// Stands in for the uniSWF movie-clip library: a display object holding an ordered list of children.
using System.Collections.Generic;
using System.Text;

namespace pumpkin.display
{
    public class DisplayObjectContainer : DisplayObject
    {
        internal List<DisplayObject> children = new List<DisplayObject>();

        public int numChildren
        {
            get { return children.Count; }
        }

        public void addChild(DisplayObject child)
        {
            if (child.container != null)
            {
                child.container.children.Remove(child);
            }
            children.Add(child);
            child.container = this;
        }

        public void removeChild(DisplayObject child)
        {
            if (children.Remove(child))
            {
                child.container = null;
            }
        }

        public bool contains(DisplayObject child)
        {
            for (DisplayObject node = child; node != null; node = node.container)
            {
                if (node == this)
                {
                    return true;
                }
            }
            return false;
        }

        public DisplayObject getChildAt(int index)
        {
            return children[index];
        }

        public int getChildIndex(DisplayObject child)
        {
            return children.IndexOf(child);
        }

        public void setChildIndex(DisplayObject child, int index)
        {
            if (children.Remove(child))
            {
                children.Insert(index, child);
            }
        }

        internal void DescribeChildren(StringBuilder screen, int depth)
        {
            foreach (DisplayObject child in children)
            {
                if (!child.visible)
                {
                    continue;
                }
                screen.Append(' ', depth * 2);
                child.Describe(screen);
                screen.Append('\n');
                DisplayObjectContainer inner = child as DisplayObjectContainer;
                if (inner != null)
                {
                    inner.DescribeChildren(screen, depth + 1);
                }
            }
        }
    }
}
