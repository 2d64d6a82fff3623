// Stand-in for MR.Gestures' PanEventArgs: where the view is, where the fingers are and how fast they move.
using System;
using Xamarin.Forms;

namespace MR.Gestures
{
    public class PanEventArgs : EventArgs
    {
        public PanEventArgs(Rectangle viewPosition, Point[] touches, Point velocity)
        {
            ViewPosition = viewPosition;
            Touches = touches;
            Velocity = velocity;
        }

        public Rectangle ViewPosition { get; }
        public Point[] Touches { get; }
        public Point Velocity { get; }
    }
}
