/*
 * Maps one vehicle record from JSON through Newtonsoft attributes; identifiers, plate, make,
 * color, model, comment, creation date and DMV text get concrete types, and every other field is
 * declared object.
 */
using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class GetVehicleResponseModal
    {
        /// <summary>
        /// Non-nullable int: a missing id key leaves 0, and a JSON null here makes Newtonsoft throw
        /// a conversion error.
        /// </summary>
        [JsonProperty("id")]

        public int Id { get; set; }

        [JsonProperty("agreementDetailMappingId")]

        public int AgreementDetailMappingId { get; set; }

        [JsonProperty("makeofVehicle")]

        public string MakeofVehicle { get; set; }

        [JsonProperty("plateNumber")]

        public string PlateNumber { get; set; }

        [JsonProperty("color")]

        public string Color { get; set; }

        [JsonProperty("model")]

        public string Model { get; set; }

        /// <summary>
        /// Object-typed fields receive whatever Newtonsoft produces for the token, a primitive such
        /// as string or long, or a JObject or JArray, so callers must cast or inspect them before
        /// use.
        /// </summary>
        [JsonProperty("message")]

        public object Message { get; set; }

        [JsonProperty("icon")]

        public object Icon { get; set; }

        [JsonProperty("zone")]

        public object Zone { get; set; }

        [JsonProperty("agreementName")]

        public object AgreementName { get; set; }

        [JsonProperty("firstName")]

        public object FirstName { get; set; }

        [JsonProperty("lastName")]

        public object LastName { get; set; }

        [JsonProperty("comment")]

        public string Comment { get; set; }

        [JsonProperty("modifiedDate")]

        public object ModifiedDate { get; set; }

        /// <summary>
        /// Nullable, so a null or absent createdDate stays null rather than failing.
        /// </summary>
        [JsonProperty("createdDate")]

        public DateTime? CreatedDate { get; set; }

        [JsonProperty("createdBy")]

        public object CreatedBy { get; set; }

        [JsonProperty("createdFor")]

        public object CreatedFor { get; set; }

        [JsonProperty("modifiedBy")]

        public object ModifiedBy { get; set; }

        [JsonProperty("parkingStatus")]

        public object ParkingStatus { get; set; }

        [JsonProperty("createdByUserName")]

        public object CreatedByUserName { get; set; }

        [JsonProperty("createdForUserName")]

        public object CreatedForUserName { get; set; }

        [JsonProperty("fromDate")]

        public object FromDate { get; set; }

        [JsonProperty("toDate")]

        public object ToDate { get; set; }

        [JsonProperty("agreementDetailsList")]

        public object AgreementDetailsList { get; set; }
        /// <summary>
        /// Read from the key dMVDetail, not the dMVInfo key the other models use, so renaming
        /// either side breaks the binding.
        /// </summary>
        [JsonProperty("dMVDetail")]

        public string DMVInfo { get; set; }
    }
}
