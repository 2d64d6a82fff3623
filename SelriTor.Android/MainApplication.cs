using System;
using Android.App;
using Android.Runtime;
using Plugin.FirebasePushNotification;

namespace SelriTor.Droid
{
    /// <summary>
    /// The Android application: it starts the push plugin, whose received messages App shows.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // A debug build takes a new token at each start, as the plugin asks.
#if DEBUG
            FirebasePushNotificationManager.Initialize(this, true);
#else
            FirebasePushNotificationManager.Initialize(this, false);
#endif
        }
    }
}
