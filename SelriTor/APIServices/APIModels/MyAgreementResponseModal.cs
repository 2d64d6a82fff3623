/*
 * Maps one agreement record from the API onto typed properties, and each JsonProperty fixes the
 * camelCase JSON key, so renaming a C# property does not change what is read or written. The
 * record covers the agreement and its zone, a weekly schedule made of seven day flags and a
 * from/to time for each day, validity dates, pricing with VAT, guest-parking limits, and nested
 * lists of shared agreements and of vehicles parked under the agreement or its parent.
 * ActiveParkingForAgreementModel describes one such parked vehicle, and the class stores only what
 * the server sent without deriving any field from another.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class MyAgreementResponseModal
    {
        /// <summary>
        /// Non-nullable int: an absent key leaves 0, while an explicit JSON null makes Newtonsoft
        /// fail to convert the value.
        /// </summary>
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        /// <summary>
        /// Nullable, unlike AgreementDetailId, so a missing parking agreement detail arrives as
        /// null rather than 0.
        /// </summary>
        [JsonProperty("parkingAgreementDetailId")]
        public int? ParkingAgreementDetailId { get; set; }

        [JsonProperty("userAgreementDetailMappingId")]
        public int UserAgreementDetailMappingId { get; set; }

        [JsonProperty("agreementId")]
        public int AgreementId { get; set; }

        [JsonProperty("agreementName")]
        public string AgreementName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// ZoneTypeList and ZoneIdList below are single strings, not collections, so any splitting
        /// into items happens wherever they are read.
        /// </summary>
        [JsonProperty("zoneTypeList")]
        public string ZoneTypeList { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        [JsonProperty("roleName")]
        public string RoleName { get; set; }

        /// <summary>
        /// UserRoleId is a string while the other ids here are int, so comparisons with it must be
        /// done as text.
        /// </summary>
        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("zoneIdList")]
        public string ZoneIdList { get; set; }

        /// <summary>
        /// The seven day flags are bool?, so null is a third state distinct from false, and code
        /// testing them must decide how to treat null.
        /// </summary>
        [JsonProperty("sunday")]
        public bool? Sunday { get; set; }

        [JsonProperty("monday")]
        public bool? Monday { get; set; }

        [JsonProperty("tuesday")]
        public bool? Tuesday { get; set; }

        [JsonProperty("wednesday")]
        public bool? Wednesday { get; set; }

        [JsonProperty("thursday")]
        public bool? Thursday { get; set; }

        [JsonProperty("friday")]
        public bool? Friday { get; set; }

        [JsonProperty("saturday")]
        public bool? Saturday { get; set; }

        [JsonProperty("fixedPeriodId")]
        public int FixedPeriodId { get; set; }

        [JsonProperty("fixedPeriodName")]
        public string FixedPeriodName { get; set; }

        /// <summary>
        /// FromDate and ToDate are nullable DateTime, while FromDateStr, ToDateStr, StartDate and
        /// EndDate further down carry dates as text under separate keys that this class never keeps
        /// in step.
        /// </summary>
        [JsonProperty("fromDate")]
        public DateTime? FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// CarsLimit and ParentCarsLimit are nullable, so null stays distinct from a limit of 0.
        /// </summary>
        [JsonProperty("carsLimit")]
        public int? CarsLimit { get; set; }

        [JsonProperty("parentCarsLimit")]
        public int? ParentCarsLimit { get; set; }

        /// <summary>
        /// Price, MvaAmount and FinalAmount are double? and MvaPercentage is text; none is computed
        /// from the others here, so each holds exactly the value the server sent.
        /// </summary>
        [JsonProperty("price")]
        public double? Price { get; set; }

        [JsonProperty("mvaPercentage")]
        public string MvaPercentage { get; set; }

        [JsonProperty("mvaAmount")]
        public double? MvaAmount { get; set; }

        [JsonProperty("finalAmount")]
        public double? FinalAmount { get; set; }

        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }

        [JsonProperty("modifiedBy")]
        public string ModifiedBy { get; set; }

        [JsonProperty("createdDate")]
        public string CreatedDate { get; set; }

        [JsonProperty("modifiedDate")]
        public string ModifiedDate { get; set; }

        /// <summary>
        /// IsActive, Is24hr7d, NoEndDate and IncludingVat are strings rather than bool, so they
        /// must be parsed before use as conditions.
        /// </summary>
        [JsonProperty("isActive")]
        public string IsActive { get; set; }

        /// <summary>
        /// Plain bool, so a response without this key reads as false.
        /// </summary>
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

        /// <summary>
        /// FromTime and ToTime are text, unlike the per-day DateTime? fields that follow.
        /// </summary>
        [JsonProperty("fromTime")]
        public string FromTime { get; set; }

        [JsonProperty("toTime")]
        public string ToTime { get; set; }

        /// <summary>
        /// Each weekday has its own nullable from/to pair, listed Monday to Sunday here, separate
        /// from the Sunday-first day flags above; a null pair means no time was sent for that day.
        /// </summary>
        [JsonProperty("fromTimeOfDayMonday")]
        public DateTime? FromTimeOfDayMonday { get; set; }

        [JsonProperty("toTimeOfDayMonday")]
        public DateTime? ToTimeOfDayMonday { get; set; }

        [JsonProperty("fromTimeOfDayTuesday")]
        public DateTime? FromTimeOfDayTuesday { get; set; }

        [JsonProperty("toTimeOfDayTuesday")]
        public DateTime? ToTimeOfDayTuesday { get; set; }

        [JsonProperty("fromTimeOfDayWednesday")]
        public DateTime? FromTimeOfDayWednesday { get; set; }

        [JsonProperty("toTimeOfDayWednesday")]
        public DateTime? ToTimeOfDayWednesday { get; set; }

        [JsonProperty("fromTimeOfDayThursday")]
        public DateTime? FromTimeOfDayThursday { get; set; }

        [JsonProperty("toTimeOfDayThursday")]
        public DateTime? ToTimeOfDayThursday { get; set; }

        [JsonProperty("fromTimeOfDayFriday")]
        public DateTime? FromTimeOfDayFriday { get; set; }

        [JsonProperty("toTimeOfDayFriday")]
        public DateTime? ToTimeOfDayFriday { get; set; }

        [JsonProperty("fromTimeOfDaySaturday")]
        public DateTime? FromTimeOfDaySaturday { get; set; }

        [JsonProperty("toTimeOfDaySaturday")]
        public DateTime? ToTimeOfDaySaturday { get; set; }

        [JsonProperty("fromTimeOfDaySunday")]
        public DateTime? FromTimeOfDaySunday { get; set; }

        [JsonProperty("toTimeOfDaySunday")]
        public DateTime? ToTimeOfDaySunday { get; set; }

        /// <summary>
        /// Non-nullable int, so it is 0 when the key is absent.
        /// </summary>
        [JsonProperty("agreementStatusId")]
        public int AgreementStatusId { get; set; }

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
        /// MaxGuestHours, Quarantine, IsUnlimitedGuestparking, QuarantineInDays, QuarantineInHours
        /// and FreeParkingHours are all strings, so numeric and flag values in them must be parsed
        /// by the reader.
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
        /// SharedAgreements, ActiveParking and ActiveParentParking stay null when their keys are
        /// absent, so check for null before iterating them.
        /// </summary>
        [JsonProperty("sharedAgreements")]
        public List<ShareAgreementModel> SharedAgreements { get; set; }

        [JsonProperty("activeParking")]
        public List<ActiveParkingForAgreementModel> ActiveParking { get; set; }

        /// <summary>
        /// Uses the same element type as ActiveParking; HasParentAgreement below is a separate bool
        /// and is not derived from this list.
        /// </summary>
        [JsonProperty("activeParentParking")]
        public List<ActiveParkingForAgreementModel> ActiveParentParking { get; set; }

        [JsonProperty("hasParentAgreement")]
        public bool HasParentAgreement { get; set; }

        [JsonProperty("sharedBy")]
        public string SharedBy { get; set; }

        [JsonProperty("currentPeriod")]
        public string CurrentPeriod { get; set; }

        [JsonProperty("bindingPeriod")]
        public string BindingPeriod { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// DefaultCard is text, while AutomaticRenewal and IsSharable are plain bools that read as
        /// false when absent.
        /// </summary>
        [JsonProperty("defaultCard")]
        public string DefaultCard { get; set; }

        [JsonProperty("automaticRenewal")]
        public bool AutomaticRenewal { get; set; }

        [JsonProperty("isSharable")]
        public bool IsSharable { get; set; }

        /// <summary>
        /// Like AgreementStatusId, a non-nullable int that stays 0 if the key is missing.
        /// </summary>
        [JsonProperty("paymentStatusId")]
        public int PaymentStatusId { get; set; }
    }

    /// <summary>
    /// One vehicle in an agreement's parking lists; EntryTime is nullable, so it stays null when no
    /// entry time was sent.
    /// </summary>
    public class ActiveParkingForAgreementModel
    {
        [JsonProperty("licensePlate")]
        public string LicensePlate { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("entryTime")]
        public DateTime? EntryTime { get; set; }

        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }
    }
}
