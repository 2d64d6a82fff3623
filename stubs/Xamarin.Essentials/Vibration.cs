// Stand-in for Xamarin.Essentials' Vibration: headless the phone cannot shake, so it counts the times it was asked to.
namespace Xamarin.Essentials
{
    public static class Vibration
    {
        static int count;

        public static int Count => count;

        public static void Vibrate() => System.Threading.Interlocked.Increment(ref count);
    }
}
