/*
 * Zone group as read from JSON: its flags, a count of rent spaces taken, the ZoneDetail list of
 * zones and the RentingSpaceProduct list offered for it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class ZoneGroup
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("isZoneAsZoneGroup")]
        public bool IsZoneAsZoneGroup { get; set; }

        [JsonProperty("noOfRentSpaceTaken")]
        public int NoOfRentSpaceTaken { get; set; }

        [JsonProperty("createdBy")]
        public Guid CreatedBy { get; set; }

        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("zoneList")]
        public List<ZoneDetail> ZoneList { get; set; }

        [JsonProperty("productList")]
        public List<RentingSpaceProduct> ProductList { get; set; }

        /// <summary>
        /// Written as Boolean?, which is the same type as bool?, so null stays distinct from false.
        /// </summary>
        [JsonProperty("specialAccess")]
        public Boolean? SpecialAccess { get; set; }
    }

    public class ZoneDetail
    {
        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        /// <summary>
        /// ZoneGroupId is non-nullable here, unlike RentingSpaceProduct.ZoneGroupId.
        /// </summary>
        [JsonProperty("zoneGroupId")]
        public int ZoneGroupId { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// The coordinates are strings, so any numeric use needs parsing.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("zipCode")]
        public string ZipCode { get; set; }

        /// <summary>
        /// Nullable, so null differs from a limit of 0.
        /// </summary>
        [JsonProperty("maxRentSpace")]
        public int? MaxRentSpace { get; set; }
    }

}
