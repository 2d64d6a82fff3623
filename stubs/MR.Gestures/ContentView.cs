// Stand-in for MR.Gestures' ContentView: a Xamarin.Forms ContentView that reports pan and long-press
// gestures. Headless there is no touch screen, so the gestures are sent in by the host through the Send… methods.
using System;

namespace MR.Gestures
{
    public class ContentView : Xamarin.Forms.ContentView
    {
        public event EventHandler<PanEventArgs> Panning;
        public event EventHandler<PanEventArgs> Panned;
        public event EventHandler<PanEventArgs> LongPressing;
        public event EventHandler<PanEventArgs> LongPressed;

        public void SendPanning(PanEventArgs e) => Panning?.Invoke(this, e);
        public void SendPanned(PanEventArgs e) => Panned?.Invoke(this, e);
        public void SendLongPressing(PanEventArgs e) => LongPressing?.Invoke(this, e);
        public void SendLongPressed(PanEventArgs e) => LongPressed?.Invoke(this, e);
    }
}
