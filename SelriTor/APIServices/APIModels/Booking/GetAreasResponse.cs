using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels.Booking
{
    /// <summary>
    /// One bookable zone with its agreements.
    /// </summary>
    public class GetAreasResponse
    {
        /// <summary>
        /// Gets or sets the zone identifier.
        /// </summary>
        /// <value>
        /// The zone identifier.
        /// </value>
        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        /// <summary>
        /// Gets or sets the name of the zone.
        /// </summary>
        /// <value>
        /// The name of the zone.
        /// </value>
        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// Gets or sets the zone address.
        /// </summary>
        /// <value>
        /// The zone address.
        /// </value>
        [JsonProperty("zoneAddress")]
        public string ZoneAddress { get; set; }

        /// <summary>
        /// Gets or sets the zone image.
        /// </summary>
        /// <value>
        /// The zone image.
        /// </value>
        [JsonProperty("zoneImage")]
        public string ZoneImage { get; set; }

        /// <summary>
        /// Gets or sets the zone information.
        /// </summary>
        /// <value>
        /// The zone information.
        /// </value>
        [JsonProperty("zoneInfo")]
        public string ZoneInfo { get; set; }

        /// <summary>
        /// Gets or sets the booking agreements.
        /// </summary>
        /// <value>
        /// The booking agreements.
        /// </value>
        [JsonProperty("bookingAgreements")]
        public List<BookingAgreement> BookingAgreements { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GetAreasResponse"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the available parking.
        /// </summary>
        /// <value>
        /// The available parking.
        /// </value>
        [JsonProperty("availableParking")]
        public int AvailableParking { get; set; }
    }

    /// <summary>
    /// Booking rules for a zone; the nullable limits are null when the service sends none.
    /// </summary>
    public class BookingAgreement
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the time specification.
        /// </summary>
        /// <value>
        /// The time specification.
        /// </value>
        [JsonProperty("timeSpecification")]
        public string TimeSpecification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BookingAgreement"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the available parking.
        /// </summary>
        /// <value>
        /// The available parking.
        /// </value>
        [JsonProperty("availableParking")]
        public int AvailableParking { get; set; }

        /// <summary>
        /// Gets or sets the can book hours in future.
        /// </summary>
        /// <value>
        /// The can book hours in future.
        /// </value>
        [JsonProperty("canBookHoursInFuture")]
        public int? CanBookHoursInFuture { get; set; }

        /// <summary>
        /// Gets or sets the granularity.
        /// </summary>
        /// <value>
        /// The granularity.
        /// </value>
        [JsonProperty("granularity")]
        public int? Granularity { get; set; }

        /// <summary>
        /// Gets or sets the maximum length in hours.
        /// </summary>
        /// <value>
        /// The maximum length in hours.
        /// </value>
        [JsonProperty("maxLengthInHours")]
        public decimal? MaxLengthInHours { get; set; }

        /// <summary>
        /// Gets or sets the zone parking spaces.
        /// </summary>
        /// <value>
        /// The zone parking spaces.
        /// </value>
        [JsonProperty("zoneParkingSpaces")]
        public List<ZoneParkingSpace> ZoneParkingSpaces { get; set; }

        /// <summary>
        /// Gets or sets the enforce parking spaces.
        /// </summary>
        /// <value>
        /// The enforce parking spaces.
        /// </value>
        [JsonProperty("enforceParkingSpaces")]
        public bool? EnforceParkingSpaces { get; set; }
    }

    /// <summary>
    /// A specific space; Id and ZoneId are nullable, so a space may come without them.
    /// </summary>
    public class ZoneParkingSpace
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [JsonProperty("id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the parking space identifier.
        /// </summary>
        /// <value>
        /// The parking space identifier.
        /// </value>
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZoneParkingSpace"/> is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the zone identifier.
        /// </summary>
        /// <value>
        /// The zone identifier.
        /// </value>
        [JsonProperty("zoneId")]
        public int? ZoneId { get; set; }
    }
}
