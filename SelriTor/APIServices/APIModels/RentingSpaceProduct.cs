/*
 * Describes a rentable parking space product and the reply to renting one. RentingSpaceProduct
 * carries pricing, renting and binding periods, per-weekday time windows, validity flags, date
 * limits on renting, and availability. ZoneGroup lists these products under productList.
 * RentSpaceResponse returns the created id and a success flag.
 */
using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class RentingSpaceProduct
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// ZoneGroupId and ZoneId are both nullable, so a product can arrive linked to a zone
        /// group, a single zone, both or neither. The matching name strings can likewise be null.
        /// </summary>
        [JsonProperty("zoneGroupId")]
        public int? ZoneGroupId { get; set; }

        [JsonProperty("zoneGroupName")]
        public string ZoneGroupName { get; set; }

        [JsonProperty("zoneId")]
        public int? ZoneId { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// ZoneAreas is a single string rather than a list.
        /// </summary>
        [JsonProperty("zoneAreas")]
        public string ZoneAreas { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// VAT maps to the key "vat". Price and VAT are separate decimals, and this class does not
        /// derive either one from the other.
        /// </summary>
        [JsonProperty("vat")]
        public decimal VAT { get; set; }

        /// <summary>
        /// The renting and binding periods are plain ints. RentingPeriodName is carried alongside
        /// as text, with no conversion in this class.
        /// </summary>
        [JsonProperty("rentingPeriodValue")]
        public int RentingPeriodValue { get; set; }

        [JsonProperty("rentingPeriodName")]
        public string RentingPeriodName { get; set; }

        [JsonProperty("bindingPeriodValue")]
        public int BindingPeriodValue { get; set; }

        [JsonProperty("allowAutomaticRenewal")]
        public bool AllowAutomaticRenewal { get; set; }

        [JsonProperty("hasTimeRestriction")]
        public bool HasTimeRestriction { get; set; }

        /// <summary>
        /// Each weekday has a from/to pair of nullable DateTime values. HasTimeRestriction and
        /// these pairs are independent fields, so nothing here forces a pair to be set when the
        /// flag is true.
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
        /// The validity flags are nullable bools listed from Sunday to Saturday, while the time
        /// windows run Monday to Sunday. A null flag is distinct from false.
        /// </summary>
        [JsonProperty("validForSunday")]
        public bool? ValidForSunday { get; set; }

        [JsonProperty("validForMonday")]
        public bool? ValidForMonday { get; set; }

        [JsonProperty("validForTuesday")]
        public bool? ValidForTuesday { get; set; }

        [JsonProperty("validForWednesday")]
        public bool? ValidForWednesday { get; set; }

        [JsonProperty("validForThursday")]
        public bool? ValidForThursday { get; set; }

        [JsonProperty("validForFriday")]
        public bool? ValidForFriday { get; set; }

        [JsonProperty("validForSaturday")]
        public bool? ValidForSaturday { get; set; }

        /// <summary>
        /// Both bounds are nullable, so either limit can be absent.
        /// </summary>
        [JsonProperty("preventRentBefore")]
        public DateTime? PreventRentBefore { get; set; }

        [JsonProperty("preventRentAfter")]
        public DateTime? PreventRentAfter { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("isSharable")]
        public bool IsSharable { get; set; }

        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("createdBy")]
        public Guid CreatedBy { get; set; }

        /// <summary>
        /// A nullable count, so null differs from 0 spaces.
        /// </summary>
        [JsonProperty("availableSpaces")]
        public int? AvailableSpaces { get; set; }
    }

    /// <summary>
    /// Same id-plus-success shape as ChargingResponse.
    /// </summary>
    public class RentSpaceResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
