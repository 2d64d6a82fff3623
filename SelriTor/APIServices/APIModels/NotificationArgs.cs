/*
 * Holds a notification's title and message text as two strings.
 */
namespace SelriTor.APIServices.APIModels
{
    public class NotificationArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }
    }
}
