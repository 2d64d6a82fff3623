/*
 * Holds the success flag and message text that an API call returns.
 */
namespace SelriTor.APIServices.APIModels
{
    public class CommonResponse
    {
        public bool success { get; set; }

        public string message { get; set; }
    }
}
