/*
 * Wire shapes for a booking reservation call. BookingReserveRequest pairs the caller's
 * UserDashboardApiRequest identity with a BookingReserveRequestBody sent under the key "request",
 * and Newtonsoft.Json uses the JsonProperty names as the JSON keys.
 */
using Newtonsoft.Json;
using System;

namespace SelriTor.APIServices.APIModels.Booking
{
    public class BookingReserveRequest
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
        /// Gets or sets the request.
        /// </summary>
        /// <value>
        /// The request.
        /// </value>
        [JsonProperty("request")]
        public BookingReserveRequestBody Request { get; set; }
    }

    /// <summary>
    /// When a key is absent during deserialization, non-nullable int and DateTime fields fall back
    /// to 0 and DateTime.MinValue. ParkingSpace is the only field here that can be null.
    /// </summary>
    public class BookingReserveRequestBody
    {
        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("agreementId")]
        public int AgreementId { get; set; }

        [JsonProperty("fromTime")]
        public DateTime FromTime { get; set; }

        /// <summary>
        /// The C# name TillTime differs from the JSON key "toTime", so renaming the property leaves
        /// the payload unchanged.
        /// </summary>
        [JsonProperty("toTime")]
        public DateTime TillTime { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("licensePlate")]
        public string LicensePlate { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("payment")]
        public string Payment { get; set; }

        /// <summary>
        /// Nullable, so the JSON can send null or leave out a specific space.
        /// </summary>
        [JsonProperty("parkingSpace")]
        public int? ParkingSpace { get; set; }
    }
}
