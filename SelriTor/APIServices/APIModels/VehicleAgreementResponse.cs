/*
 * Reply item describing one vehicle on an agreement, read by Newtonsoft.Json through the camelCase
 * names in the attributes. It carries the agreement detail and its parent detail, each with its
 * own cars limit, alongside the vehicle, owner and zone data. Nullable properties stay null when
 * the reply leaves them out, and the plain ints and bool fall back to 0 and false.
 */
using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// One vehicle attached to a company agreement.
    /// </summary>
    public class VehicleAgreementResponse
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("vehicleId")]
        public int VehicleId { get; set; }

        [JsonProperty("makeofVehicle")]
        public string MakeofVehicle { get; set; }

        /// <summary>
        /// The user and creator ids are Guids here, while UserAgreementResponse carries its user id
        /// as a string.
        /// </summary>
        [JsonProperty("userId")]
        public Guid? UserId { get; set; }

        [JsonProperty("createdDate")]
        public DateTime? CreatedDate { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("zone")]
        public string Zone { get; set; }

        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("createdBy")]
        public Guid? CreatedBy { get; set; }

        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        /// <summary>
        /// Nullable, so a detail with no parent comes back as null rather than 0.
        /// </summary>
        [JsonProperty("parentAgreementDetailId")]
        public int? ParentAgreementDetailId { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("agreementId")]
        public int AgreementId { get; set; }

        /// <summary>
        /// Nullable, unlike Id and AgreementDetailId, so a vehicle with no mapping reads as null.
        /// </summary>
        [JsonProperty("agreementMappingId")]
        public int? AgreementMappingId { get; set; }

        [JsonProperty("fromDate")]
        public DateTime? FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime? ToDate { get; set; }

        [JsonProperty("carsLimit")]
        public int? CarsLimit { get; set; }

        [JsonProperty("parentCarsLimit")]
        public int? ParentCarsLimit { get; set; }

        /// <summary>
        /// A nullable bool, so a reply that leaves payment state out stays null and is kept apart
        /// from an explicit false.
        /// </summary>
        [JsonProperty("isPaid")]
        public bool? IsPaid { get; set; }

        [JsonProperty("priority")]
        public int? Priority { get; set; }
    }
}
