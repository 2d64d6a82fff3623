// Compile-only stand-in for the Android-only members of the Plugin.FirebasePushNotification package (compiled into
// the Android head, which calls them): starting the plugin and handing it the intent of a tapped notification.
// Nothing here runs Java or Firebase: the calls throw.
using System;
using Android.App;
using Android.Content;

namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        public static void Initialize(Context context, bool resetToken) => throw NoFirebase();

        public static void ProcessIntent(Activity activity, Intent intent) => throw NoFirebase();

        static Exception NoFirebase() => new PlatformNotSupportedException("Java is not available: compile-only stand-in of the push plugin's Android part.");
    }
}
