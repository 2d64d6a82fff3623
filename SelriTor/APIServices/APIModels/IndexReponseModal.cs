/*
 * Models the index response: a success flag and message, counts of parking session history and
 * vehicles, whether terms and privacy policy are accepted, and a list of agreement details not yet
 * accepted. NonAcceptedAgreementDeatil repeats the agreement fields of
 * GuestParkingDetailsResponse, but declares most of them as object and several as non-nullable
 * int. Callers reading those object fields get raw Newtonsoft values and must convert them before
 * comparing or displaying.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class NonAcceptedAgreementDeatil
    {
        /// <summary>
        /// AgreementDetailId, UserAgreementDetailMappingId, AgreementId and ZoneId are non-nullable
        /// here, so a JSON null on any of them throws, whereas GuestParkingDetailsResponse declares
        /// them int?.
        /// </summary>
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("userAgreementDetailMappingId")]
        public int UserAgreementDetailMappingId { get; set; }

        [JsonProperty("agreementId")]
        public int AgreementId { get; set; }

        [JsonProperty("agreementName")]
        public string AgreementName { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// RoleName is object here but string in GuestParkingDetailsResponse.
        /// </summary>
        [JsonProperty("roleName")]
        public object RoleName { get; set; }

        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("zoneIdList")]
        public object ZoneIdList { get; set; }

        /// <summary>
        /// The weekday values are object, so a string, bool or number from the server all
        /// deserialize without error.
        /// </summary>
        [JsonProperty("sunday")]
        public object Sunday { get; set; }

        [JsonProperty("monday")]
        public object Monday { get; set; }

        [JsonProperty("tuesday")]
        public object Tuesday { get; set; }

        [JsonProperty("wednesday")]
        public object Wednesday { get; set; }

        [JsonProperty("thursday")]
        public object Thursday { get; set; }

        [JsonProperty("friday")]
        public object Friday { get; set; }

        [JsonProperty("saturday")]
        public object Saturday { get; set; }

        /// <summary>
        /// Non-nullable int: a missing fixedPeriodId reads as 0.
        /// </summary>
        [JsonProperty("fixedPeriodId")]
        public int FixedPeriodId { get; set; }

        [JsonProperty("fixedPeriodName")]
        public string FixedPeriodName { get; set; }

        [JsonProperty("fromDate")]
        public DateTime? FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// CarsLimit is nullable even though the numeric ids above are not.
        /// </summary>
        [JsonProperty("carsLimit")]
        public int? CarsLimit { get; set; }

        /// <summary>
        /// Price and amount fields are object, so their JSON type decides the CLR type Newtonsoft
        /// produces.
        /// </summary>
        [JsonProperty("price")]
        public object Price { get; set; }

        [JsonProperty("mvaPercentage")]
        public object MvaPercentage { get; set; }

        [JsonProperty("mvaAmount")]
        public object MvaAmount { get; set; }

        [JsonProperty("finalAmount")]
        public object FinalAmount { get; set; }

        [JsonProperty("createdBy")]
        public object CreatedBy { get; set; }

        [JsonProperty("modifiedBy")]
        public object ModifiedBy { get; set; }

        [JsonProperty("createdDate")]
        public object CreatedDate { get; set; }

        [JsonProperty("modifiedDate")]
        public object ModifiedDate { get; set; }

        [JsonProperty("isActive")]
        public object IsActive { get; set; }

        /// <summary>
        /// IsRepeat is the only bool in this class; an absent key leaves false.
        /// </summary>
        [JsonProperty("isRepeat")]
        public bool IsRepeat { get; set; }

        [JsonProperty("terminationPeriod")]
        public object TerminationPeriod { get; set; }

        [JsonProperty("is24hr7d")]
        public object Is24hr7d { get; set; }

        [JsonProperty("noEndDate")]
        public object NoEndDate { get; set; }

        [JsonProperty("includingVat")]
        public object IncludingVat { get; set; }

        [JsonProperty("fromTime")]
        public object FromTime { get; set; }

        [JsonProperty("toTime")]
        public object ToTime { get; set; }

        /// <summary>
        /// AgreementStatusId and TerminationDate are object here, not int? and DateTime? as in
        /// GuestParkingDetailsResponse.
        /// </summary>
        [JsonProperty("agreementStatusId")]
        public object AgreementStatusId { get; set; }

        [JsonProperty("terminationDate")]
        public object TerminationDate { get; set; }

        [JsonProperty("fromDateStr")]
        public object FromDateStr { get; set; }

        [JsonProperty("toDateStr")]
        public object ToDateStr { get; set; }

        [JsonProperty("fromTimeStr")]
        public object FromTimeStr { get; set; }
        [JsonProperty("toTimeStr")]
        public object ToTimeStr { get; set; }

        [JsonProperty("maxGuestHours")]
        public object MaxGuestHours { get; set; }

        [JsonProperty("quarantine")]
        public object Quarantine { get; set; }

        [JsonProperty("isUnlimitedGuestparking")]
        public object IsUnlimitedGuestparking { get; set; }

        [JsonProperty("quarantineInDays")]
        public object QuarantineInDays { get; set; }

        [JsonProperty("quarantineInHours")]
        public object QuarantineInHours { get; set; }

        [JsonProperty("freeParkingHours")]
        public object FreeParkingHours { get; set; }

        [JsonProperty("createdByUserName")]
        public object CreatedByUserName { get; set; }
    }
    public class IndexReponseModal
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Non-nullable counts default to 0 when the keys are missing.
        /// </summary>
        [JsonProperty("userParkingSessionHistoryCount")]
        public int UserParkingSessionHistoryCount { get; set; }

        [JsonProperty("userAllVehicleCount")]
        public int UserAllVehicleCount { get; set; }

        /// <summary>
        /// False when the key is absent, so a missing key cannot be told apart from an explicit
        /// false.
        /// </summary>
        [JsonProperty("isAcceptTermsConditionsPrivacyPolicy")]
        public bool IsAcceptTermsConditionsPrivacyPolicy { get; set; }

        /// <summary>
        /// Null when the key is absent; an empty JSON array yields an empty list.
        /// </summary>
        [JsonProperty("nonAcceptedAgreementDeatils")]
        public List<NonAcceptedAgreementDeatil> NonAcceptedAgreementDeatils { get; set; }
    }
}
