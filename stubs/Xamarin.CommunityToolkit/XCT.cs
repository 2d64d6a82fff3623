// Stand-in for Xamarin.CommunityToolkit's XCT helper: the Android head calls Init at start
// (XCTInitCaller). The real one keeps the toolkit's assembly loaded; nothing is needed here.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
