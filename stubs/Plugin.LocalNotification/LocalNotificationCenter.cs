// Stand-in for Plugin.LocalNotification's notification service. Headless there is no notification
// tray: the service keeps the notifications it was asked to show, and the host taps one with Tap.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.LocalNotification
{
    public delegate void NotificationActionTappedEventHandler(NotificationActionEventArgs e);

    public class NotificationActionEventArgs
    {
        public NotificationActionEventArgs(NotificationRequest request)
        {
            Request = request;
        }

        public NotificationRequest Request { get; }
    }

    public interface INotificationService
    {
        event NotificationActionTappedEventHandler NotificationActionTapped;

        Task<bool> Show(NotificationRequest request);
    }

    public static class LocalNotificationCenter
    {
        // Settable so a host can start over with a fresh tray.
        public static INotificationService Current { get; set; } = new NotificationService();
    }

    public class NotificationService : INotificationService
    {
        readonly List<NotificationRequest> shown = new List<NotificationRequest>();

        public event NotificationActionTappedEventHandler NotificationActionTapped;

        // The notifications in the tray, oldest first. One with the id of an earlier one replaces it.
        public IReadOnlyList<NotificationRequest> Shown
        {
            get { lock (shown) return shown.ToArray(); }
        }

        public Task<bool> Show(NotificationRequest request)
        {
            lock (shown)
            {
                shown.RemoveAll(r => r.NotificationId == request.NotificationId);
                shown.Add(request);
            }
            return Task.FromResult(true);
        }

        // The user taps a notification in the tray: it leaves the tray and the app is told.
        public void Tap(NotificationRequest request)
        {
            lock (shown)
                shown.Remove(request);
            NotificationActionTapped?.Invoke(new NotificationActionEventArgs(request));
        }
    }
}
