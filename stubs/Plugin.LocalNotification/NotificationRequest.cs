// Stand-in for Plugin.LocalNotification's NotificationRequest and the option types the app fills in.
namespace Plugin.LocalNotification
{
    public class NotificationRequest
    {
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int BadgeNumber { get; set; }
        public AndroidOptions Android { get; set; } = new AndroidOptions();
        public NotificationImage Image { get; set; } = new NotificationImage();
    }

    public class AndroidOptions
    {
        public AndroidIcon IconSmallName { get; set; } = new AndroidIcon();
    }

    public class AndroidIcon
    {
        public string ResourceName { get; set; }
    }

    public class NotificationImage
    {
        public string ResourceName { get; set; }
    }
}
