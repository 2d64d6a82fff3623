using System.Collections.Generic;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels.Charging;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// One zone with its charger groups.
    /// </summary>
    public class ChargingModel
    {
        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("zoneName")]
        public string ZoneName { get; set; }

        /// <summary>
        /// Text with '.' as the decimal sign.
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        [JsonProperty("chargerGroups")]
        public List<ChargerGroupModel> ChargerGroups { get; set; }
    }

    /// <summary>
    /// A group of chargers of one type and price in a zone.
    /// </summary>
    public class ChargerGroupModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("zoneId")]
        public int ZoneId { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("startPrice")]
        public decimal? StartPrice { get; set; }

        [JsonProperty("reservePrice")]
        public decimal ReservePrice { get; set; }

        [JsonProperty("surcharge")]
        public decimal? Surcharge { get; set; }

        [JsonProperty("powerRegion")]
        public string PowerRegion { get; set; }

        [JsonProperty("isPriceAsMarket")]
        public bool IsPriceAsMarket { get; set; }

        [JsonProperty("isChargingPriceAgreementMonthly")]
        public bool IsChargingPriceAgreementMonthly { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("chargerTypeName")]
        public string ChargerTypeName { get; set; }

        [JsonProperty("kWCapacity")]
        public decimal KWCapacity { get; set; }

        [JsonProperty("plugTypeName")]
        public string PlugTypeName { get; set; }

        /// <summary>
        /// Image base name; ".png" or "gray.png" is appended to it.
        /// </summary>
        [JsonProperty("plugTypeIcon")]
        public string PlugTypeIcon { get; set; }

        [JsonProperty("chargers")]
        public List<ChargerModel> Chargers { get; set; }

        [JsonProperty("powerPrices")]
        public List<PowerMarketPricesModel> PowerPrices { get; set; }
    }

    /// <summary>
    /// Enabled and IsBusy are plain bools, so the server must always send them.
    /// </summary>
    public class ChargerModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("isBusy")]
        public bool IsBusy { get; set; }
    }
}
