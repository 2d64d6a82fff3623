using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels.Booking
{
    /// <summary>
    /// Cancels the booking whose id is Id, on behalf of the user in UserDashboardApiRequest.
    /// </summary>
    public class CancelBookingRequest
    {
        /// <summary>
        /// Gets or sets the user dashboard api request.
        /// </summary>
        /// <value>
        /// The user dashboard api request.
        /// </value>

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [JsonProperty("id")]
        public int Id { get; set; }
    }
}
