/*
 * Success flag and message; the lowercase names double as JSON keys.
 */
namespace SelriTor.APIServices.APIModels
{
    public class ReisterCardResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }
}
