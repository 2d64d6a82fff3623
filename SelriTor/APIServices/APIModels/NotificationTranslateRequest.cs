/*
 * Pairs a notification type name with a language, both as strings.
 */
namespace SelriTor.APIServices.APIModels
{
    public class NotificationTranslateRequest
    {
        public string NotificationType { get; set; }
        public string Language { get; set; }
    }
}
