/*
 * Deserializes one guest parking agreement detail from JSON, covering its zone, per-weekday
 * values, period and dates, pricing, guest-hour and quarantine settings, and DMV text. Most scalar
 * values, including prices, flags and several dates, are declared as strings, with separate string
 * copies of the dates and times alongside the nullable DateTime fields. The class derives from
 * Xamarin.Forms BindableObject, yet every property is a plain auto-property, so setting one raises
 * no PropertyChanged.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SelriTor.APIServices.APIModels
{
    public class GuestParkingDetailsResponse : BindableObject
    {
        [JsonProperty("agreementDetailId")]
        public int? AgreementDetailId { get; set; }

        [JsonProperty("userAgreementDetailMappingId")]
        public int? UserAgreementDetailMappingId { get; set; }

        [JsonProperty("agreementId")]
        public int? AgreementId { get; set; }

        [JsonProperty("agreementName")]
        public string AgreementName { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        [JsonProperty("roleName")]
        public string RoleName { get; set; }

        /// <summary>
        /// UserRoleId is a string here, whereas HandicapCardModel types its UserRoleId as Guid.
        /// </summary>
        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("zoneId")]
        public int? ZoneId { get; set; }

        /// <summary>
        /// ZoneIdList is held as a single string beside the nullable int ZoneId; its format is
        /// whatever the server sends.
        /// </summary>
        [JsonProperty("zoneIdList")]
        public string ZoneIdList { get; set; }

        [JsonProperty("sunday")]
        public string Sunday { get; set; }

        [JsonProperty("monday")]
        public string Monday { get; set; }

        [JsonProperty("tuesday")]
        public string Tuesday { get; set; }

        [JsonProperty("wednesday")]
        public string Wednesday { get; set; }

        [JsonProperty("thursday")]
        public string Thursday { get; set; }

        [JsonProperty("friday")]
        public string Friday { get; set; }

        [JsonProperty("saturday")]
        public string Saturday { get; set; }

        [JsonProperty("fixedPeriodId")]
        public int? FixedPeriodId { get; set; }

        [JsonProperty("fixedPeriodName")]
        public string FixedPeriodName { get; set; }

        /// <summary>
        /// FromDate and ToDate are nullable DateTime parsed by Newtonsoft, while FromDateStr and
        /// ToDateStr further down arrive as separate server-formatted strings that are not derived
        /// from them here.
        /// </summary>
        [JsonProperty("fromDate")]
        public DateTime? FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime? ToDate { get; set; }

        [JsonProperty("carsLimit")]
        public int? CarsLimit { get; set; }

        /// <summary>
        /// Price and the three amount fields that follow stay strings, so any arithmetic on them
        /// needs parsing first.
        /// </summary>
        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("mvaPercentage")]
        public string MvaPercentage { get; set; }

        [JsonProperty("mvaAmount")]
        public string MvaAmount { get; set; }

        [JsonProperty("finalAmount")]
        public string FinalAmount { get; set; }

        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }

        [JsonProperty("modifiedBy")]
        public string ModifiedBy { get; set; }

        [JsonProperty("createdDate")]
        public string CreatedDate { get; set; }

        [JsonProperty("modifiedDate")]
        public string ModifiedDate { get; set; }

        /// <summary>
        /// IsActive is a string while IsRepeat below is a non-nullable bool: a missing isRepeat key
        /// leaves false and a JSON null throws.
        /// </summary>
        [JsonProperty("isActive")]
        public string IsActive { get; set; }
        [JsonProperty("isRepeat")]
        public bool IsRepeat { get; set; }
        [JsonProperty("terminationPeriod")]
        public string TerminationPeriod { get; set; }
        [JsonProperty("is24hr7d")]
        public string Is24hr7d { get; set; }
        [JsonProperty("noEndDate")]
        public string NoEndDate { get; set; }
        [JsonProperty("includingVat")]
        public string IncludingVat { get; set; }
        [JsonProperty("fromTime")]
        public string FromTime { get; set; }
        [JsonProperty("toTime")]
        public string ToTime { get; set; }
        /// <summary>
        /// Nullable, so an absent status id or termination date reads as null.
        /// </summary>
        [JsonProperty("agreementStatusId")]
        public int? AgreementStatusId { get; set; }
        [JsonProperty("terminationDate")]
        public DateTime? TerminationDate { get; set; }
        [JsonProperty("fromDateStr")]
        public string FromDateStr { get; set; }
        [JsonProperty("toDateStr")]
        public string ToDateStr { get; set; }
        [JsonProperty("fromTimeStr")]
        public string FromTimeStr { get; set; }
        [JsonProperty("toTimeStr")]

        public string ToTimeStr { get; set; }

        /// <summary>
        /// Guest-hour, quarantine and free-parking values all arrive as strings with no unit
        /// conversion in this class.
        /// </summary>
        [JsonProperty("maxGuestHours")]
        public string MaxGuestHours { get; set; }

        [JsonProperty("quarantine")]
        public string Quarantine { get; set; }

        [JsonProperty("isUnlimitedGuestparking")]
        public string IsUnlimitedGuestparking { get; set; }

        [JsonProperty("quarantineInDays")]
        public string QuarantineInDays { get; set; }

        [JsonProperty("quarantineInHours")]
        public string QuarantineInHours { get; set; }
        [JsonProperty("freeParkingHours")]
        public string FreeParkingHours { get; set; }
        [JsonProperty("createdByUserName")]
        public string CreatedByUserName { get; set; }


        /// <summary>
        /// Nullable bool: null means the key was absent or null, distinct from an explicit false.
        /// </summary>
        [JsonProperty("paidGuestParkingAllowed")]
        public bool? PaidGuestParkingAllowed { get; set; }
        [JsonProperty("dMVInfo")]
        public string DMVInfo { get; set; }
    }
}
