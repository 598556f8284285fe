/*
 * Holds a control's left, top, width and height and raises PositionChanged, passing itself, after
 * any property setter stores a value. The four-argument constructor writes the fields directly, so
 * building a Position never raises the event.
 */
using System;

namespace GIVisualEditor
{
    [Serializable]
    public class Position
    {
        private int x;
        private int y;
        /// <summary>
        /// A Position built with the parameterless constructor starts at 0,0 with a 10 by 10 size.
        /// </summary>
        private int width=10;
        private int height=10;

        public event PropertyChangedHandler PositionChanged;
        /// <summary>
        /// Subscribers are notified after the new value is stored, so they read the updated
        /// position; the event fires even when the value assigned equals the old one.
        /// </summary>
        private void BroadCast()
        {
            // With no handler attached the event is null, and the check skips the call.
            if (PositionChanged != null)
            {
                PositionChanged(this);
            }
        }
        /// <summary>
        /// Height of the control
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; BroadCast(); }
        }
        /// <summary>
        /// Width of the control
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; BroadCast(); }
        }

        /// <summary>
        /// Y Location
        /// </summary>

        public int Top
        {
            get { return y; }
            set { y = value; BroadCast(); }
        }

        /// <summary>
        /// X Location
        /// </summary>

        public int Left 
        {
            get { return x; }
            set { x = value; BroadCast(); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Position(int l,int t,int w,int h)
        {
            x = l; 
            y = t;
            width = w;
            height = h;
        }

        public Position()
        {
        }
    }
}
