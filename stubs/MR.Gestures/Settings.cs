// Stand-in for MR.Gestures' Settings: the gesture recogniser's global settings.
namespace MR.Gestures
{
    public static class Settings
    {
        // The distance a finger must move before a pan step is reported.
        public static double MinimumDeltaDistance { get; set; }
    }
}
