/*
 * Maps one session history record from the API, with JsonProperty fixing each camelCase key. Many
 * values arrive in two forms, typed and text: entry, exit and payment times have DateTime? and
 * String fields, and zone, country, payment type, payment status and status each have an id, a
 * name and a NameList string. The class only stores what the server sent and keeps none of these
 * forms in step with the others.
 */
using Newtonsoft.Json;
using System;

namespace SelriTor.APIServices.APIModels
{
    public class ParkingSessionHistoryResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Id and SessionId are separate keys, and this class does not relate them.
        /// </summary>
        [JsonProperty("sessionId")]
        public int SessionId { get; set; }

        [JsonProperty("sessionTypeName")]
        public string SessionTypeName { get; set; }

        [JsonProperty("sessionTypeNameList")]
        public string SessionTypeNameList { get; set; }

        [JsonProperty("licensePlate")]
        public string LicensePlate { get; set; }

        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// ZoneType is nullable while ZoneId is not, so a record can carry a zone id with no zone
        /// type.
        /// </summary>
        [JsonProperty("zoneType")]
        public int? ZoneType { get; set; }

        [JsonProperty("zoneNameList")]
        public string ZoneNameList { get; set; }

        [JsonProperty("countryId")]
        public int CountryId { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("countryName")]
        public string CountryName { get; set; }

        /// <summary>
        /// Plain bool, independent of PaymentStatusId below; neither is derived from the other
        /// here.
        /// </summary>
        [JsonProperty("isPaid")]
        public bool IsPaid { get; set; }

        [JsonProperty("countryNameList")]
        public string CountryNameList { get; set; }

        [JsonProperty("entryTime")]
        public DateTime? EntryTime { get; set; }

        [JsonProperty("entryTimeString")]
        public string EntryTimeString { get; set; }

        /// <summary>
        /// EntryTimeTo and ExitTimeTo are further strings beside the DateTime? and String forms,
        /// and the class parses none of them.
        /// </summary>
        [JsonProperty("entryTimeTo")]
        public string EntryTimeTo { get; set; }

        [JsonProperty("exitTime")]
        public DateTime? ExitTime { get; set; }

        [JsonProperty("exitTimeString")]
        public string ExitTimeString { get; set; }

        [JsonProperty("exitTimeTo")]
        public string ExitTimeTo { get; set; }

        [JsonProperty("paymentDate")]
        public DateTime? PaymentDate { get; set; }

        [JsonProperty("paymentDateString")]
        public string PaymentDateString { get; set; }

        [JsonProperty("paymentTypeId")]
        public int PaymentTypeId { get; set; }

        [JsonProperty("paymentTypeName")]
        public string PaymentTypeName { get; set; }

        [JsonProperty("paymentTypeNameList")]
        public string PaymentTypeNameList { get; set; }

        [JsonProperty("paymentStatusId")]
        public int PaymentStatusId { get; set; }

        [JsonProperty("paymentStatusName")]
        public string PaymentStatusName { get; set; }

        [JsonProperty("paymentStatusNameList")]
        public string PaymentStatusNameList { get; set; }

        [JsonProperty("statusId")]
        public int StatusId { get; set; }

        [JsonProperty("statusName")]
        public string StatusName { get; set; }

        [JsonProperty("statusNameList")]
        public string StatusNameList { get; set; }

        [JsonProperty("isWhiteListed")]
        public bool IsWhiteListed { get; set; }

        /// <summary>
        /// Non-nullable double, so a missing key reads as 0, whereas TransactionFee and
        /// ParkingStartFee are double? and stay null.
        /// </summary>
        [JsonProperty("amount")]
        public double Amount { get; set; }

        [JsonProperty("transactionFee")]
        public double? TransactionFee { get; set; }

        [JsonProperty("imagePath")]
        public string ImagePath { get; set; }

        [JsonProperty("imageName")]
        public string ImageName { get; set; }

        [JsonProperty("createdDate")]
        public DateTime? CreatedDate { get; set; }

        [JsonProperty("formFile")]
        public string FormFile { get; set; }

        [JsonProperty("updatedDate")]
        public DateTime? UpdatedDate { get; set; }

        /// <summary>
        /// InOut, Hours, Minutes and Days are all text, so any duration arithmetic needs parsing
        /// first.
        /// </summary>
        [JsonProperty("inOut")]
        public string InOut { get; set; }

        [JsonProperty("hours")]
        public string Hours { get; set; }

        [JsonProperty("minutes")]
        public string Minutes { get; set; }

        [JsonProperty("days")]
        public string Days { get; set; }

        [JsonProperty("invoiceId")]
        public string InvoiceId { get; set; }

        /// <summary>
        /// Sent by the server, not computed here from EntryTime or ExitTime.
        /// </summary>
        [JsonProperty("is48hrsOver")]
        public bool Is48hrsOver { get; set; }

        [JsonProperty("parkingStartFee")]
        public double? ParkingStartFee { get; set; }

        /// <summary>
        /// IsBooking, IsParking and IsCharging are bool? here, unlike the plain bool flags in
        /// NetsPayRequest, so copying them across means mapping null to a value.
        /// </summary>
        [JsonProperty("isBooking")]
        public bool? IsBooking { get; set; }

        [JsonProperty("isParking")]
        public bool? IsParking { get; set; }

        [JsonProperty("isCharging")]
        public bool? IsCharging { get; set; }

        [JsonProperty("hash")]
        public string Hash { get; set; }

        [JsonProperty("captureWait")]
        public bool CaptureWait { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Decimal, unlike the double money fields above, so arithmetic mixing them needs a cast.
        /// </summary>
        [JsonProperty("chargedkWH")]
        public decimal ChargedkWH { get; set; }

        [JsonProperty("idTag")]
        public string IdTag { get; set; }

        [JsonProperty("idTagDescription")]
        public string IdTagDescription { get; set; }
    }
}
