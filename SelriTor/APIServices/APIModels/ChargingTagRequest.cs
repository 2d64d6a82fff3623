using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Adds a charging tag, or removes it with Active false.
    /// </summary>
    public class ChargingTagRequest
    {
        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest userDashboardApiRequest { get; set; }

        [JsonProperty("chargingTag")]
        public ChargingTagModel chargingTag { get; set; }
    }

    /// <summary>
    /// One RFID charging tag of a user.
    /// </summary>
    public class ChargingTagModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("idTag")]
        public string IdTag { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("userRoleId")]
        public Guid UserRoleId { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }
    }
}
