/*
 * Bundles user request data with notification settings, namely email and notification permissions
 * plus a selected language, so they travel as one update request.
 */
namespace SelriTor.APIServices.APIModels
{
    public class NotificationSettingsModel
    {
        public bool AllowEmail { get; set; }
        public bool AllowNotification { get; set; }
        public string SelectedLanguage { get; set; }
    }

    public class NotificationUpdateRequest
    {
        public UserDashboardApiRequest User { get; set; }
        public NotificationSettingsModel Settings { get; set; }
    }
}
