/*
 * Carries a guest vehicle's agreement id, make, plate, color, model, names, comment, message and
 * icon as request JSON, together with a nested dashboard request object.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class GuestVehicleRequest
    {
        /// <summary>
        /// Defaults to 0 when unset.
        /// </summary>
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("makeofVehicle")]
        public string MakeofVehicle { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft writes it under its C# name UserDashboardApiRequest
        /// by default.
        /// </summary>
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }
    }
}
