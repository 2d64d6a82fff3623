using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels.Booking
{
    /// <summary>
    /// StatusCode is an int here, while SuccessResponse has it as a string.
    /// </summary>
    public class BookingReserveResponse
    {
        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        /// <value>
        /// The status code.
        /// </value>
        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BookingReserveResponse"/> is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the booking identifier.
        /// </summary>
        /// <value>
        /// The booking identifier.
        /// </value>
        [JsonProperty("bookingId")]
        public int BookingId { get; set; }
    }
}
