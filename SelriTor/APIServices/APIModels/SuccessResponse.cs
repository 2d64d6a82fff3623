using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Generic result shape; StatusCode is a string here, while BookingReserveResponse uses an int.
    /// </summary>
    public class SuccessResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("statusCode")]
        public string StatusCode { get; set; }
    }
}
