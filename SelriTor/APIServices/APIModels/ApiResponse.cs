/*
 * Backend reply read from JSON: a success flag, a status code and a message.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class ApiResponse
    {
        /// <summary>
        /// A missing success field leaves this false.
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
