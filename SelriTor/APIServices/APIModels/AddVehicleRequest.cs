using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Sent to add or edit a vehicle; the reply comes back in the same shape with Message or errors
    /// filled in.
    /// </summary>
    public class AddVehicleRequest
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest userDashboardApiRequest { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("errors")]
        public List<string> errors { get; set; }
    }
}
