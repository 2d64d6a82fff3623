// Stand-in for Plugin.FirebasePushNotification's shared API: the plugin's instance and its event for a received
// message. There is no Firebase here: the platform (on this machine the headless host) hands a received message to
// Receive, and the plugin tells the app's handlers, as the package's platform build does when a message arrives.
// The Android-only members (Initialize, ProcessIntent) are under stubs/Android/Plugin.FirebasePushNotification.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        // The message's data: its keys and values as the sender wrote them.
        public IDictionary<string, object> Data { get; }
    }

    public interface IFirebasePushNotification
    {
        event FirebasePushNotificationDataEventHandler OnNotificationReceived;
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new PushNotificationReceiver();
    }

    public class PushNotificationReceiver : IFirebasePushNotification
    {
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        // A message has arrived: every handler the app added gets its data.
        public void Receive(IDictionary<string, object> data)
        {
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
        }
    }
}
