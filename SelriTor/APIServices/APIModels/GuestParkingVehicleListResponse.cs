/*
 * Deserializes one guest vehicle entry with plate, agreement, zone, time-bank and maximum-parking
 * values, remaining-time text and status, plus a nested list of planned guest parkings.
 * PlannedGuestParking holds only an id and an optional start and end time for each planned slot.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class GuestParkingVehicleListResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("makeofVehicle")]
        public object MakeofVehicle { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("firstName")]
        public object FirstName { get; set; }

        [JsonProperty("lastName")]
        public object LastName { get; set; }

        /// <summary>
        /// CarLimit is a non-nullable int here, while GuestParkingDetailsResponse exposes CarsLimit
        /// as int?.
        /// </summary>
        [JsonProperty("carLimit")]
        public int CarLimit { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("agreementName")]
        public string AgreementName { get; set; }

        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }


        /// <summary>
        /// The agreement time-bank and max-parking values are nullable ints, so agreements without
        /// them read as null rather than 0.
        /// </summary>
        [JsonProperty("agreementTimebankMinutes")]
        public int? AgreementTimebankMinutes { get; set; }


        [JsonProperty("agreementTimebankPeriodMinutes")]
        public int? AgreementTimebankPeriodMinutes { get; set; }

        [JsonProperty("agreementMaxParkingTimeMinutes")]
        public int? AgreementMaxParkingTimeMinutes { get; set; }

        [JsonProperty("agreementMaxParkingTimePeriodMinutes")]
        public int? AgreementMaxParkingTimePeriodMinutes { get; set; }

        [JsonProperty("agreementTimebankTypeId")]
        public int? AgreementTimebankTypeId { get; set; }

        [JsonProperty("modifiedDate")]
        public object ModifiedDate { get; set; }

        [JsonProperty("createdDate")]
        public object CreatedDate { get; set; }

        [JsonProperty("createdBy")]
        public object CreatedBy { get; set; }

        [JsonProperty("modifiedBy")]
        public object ModifiedBy { get; set; }

        [JsonProperty("createdFor")]
        public object CreatedFor { get; set; }

        [JsonProperty("message")]
        public object Message { get; set; }

        [JsonProperty("icon")]
        public object Icon { get; set; }

        [JsonProperty("maxGuestHours")]
        public object MaxGuestHours { get; set; }

        [JsonProperty("quarantine")]
        public object Quarantine { get; set; }

        [JsonProperty("quarantineInDays")]
        public object QuarantineInDays { get; set; }

        [JsonProperty("quarantineInHours")]
        public object QuarantineInHours { get; set; }

        [JsonProperty("maxParkingRenewalDate")]
        public DateTime? MaxParkingRenewalDate { get; set; }

        [JsonProperty("maxParkingRemainingMsg")]
        public string MaxParkingRemainingMsg { get; set; }

        [JsonProperty("isMaxParkingLessRemaining")]
        public bool? IsMaxParkingLessRemaining { get; set; }

        /// <summary>
        /// Bound to the quarantineType key despite the property name, so code reading
        /// IsUnlimitedGuestparking gets the quarantine type value.
        /// </summary>
        [JsonProperty("quarantineType")]
        public object IsUnlimitedGuestparking { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("fromDate")]
        public object FromDate { get; set; }

        [JsonProperty("toDate")]
        public object ToDate { get; set; }

        /// <summary>
        /// Non-nullable int: an absent key yields 0, which cannot be told apart from zero hours
        /// remaining.
        /// </summary>
        [JsonProperty("remainingInHours")]
        public int RemainingInHours { get; set; }

        [JsonProperty("remainingMsg")]
        public string RemainingMsg { get; set; }

        /// <summary>
        /// ZoneId is a string in this model but an int? in GuestParkingDetailsResponse.
        /// </summary>
        [JsonProperty("zoneId")]
        public string ZoneId { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// IsActive is a real bool here, unlike the string IsActive in GuestParkingDetailsResponse.
        /// </summary>
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("allowPlannedGuestParking")]
        public bool? AllowPlannedGuestParking { get; set; }

        /// <summary>
        /// Stays null when the key is missing and becomes an empty list for an empty JSON array, so
        /// callers have to handle both.
        /// </summary>
        [JsonProperty("plannedGuestParkings")]
        public List<PlannedGuestParking> PlannedGuestParkings { get; set; }
        [JsonProperty("paidGuestParkingAllowed")]
        public bool? PaidGuestParkingAllowed { get; set; }
        /// <summary>
        /// Uses the dMVInfo key, matching GuestParkingDetailsResponse but not
        /// GetVehicleResponseModal.
        /// </summary>
        [JsonProperty("dMVInfo")]
        public string DMVInfo { get; set; }
    }
    /// <summary>
    /// Start and end times are nullable, so a missing time arrives as null rather than
    /// DateTime.MinValue.
    /// </summary>
    public class PlannedGuestParking
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("startTime")]
        public DateTime? StartTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime? EndTime { get; set; }
    }
}
