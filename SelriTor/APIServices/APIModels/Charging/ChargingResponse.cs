/*
 * Result of a charging call: an identifier plus a success flag, read from JSON.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels.Charging
{
    public class ChargingResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
