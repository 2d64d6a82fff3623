using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels.Charging
{
    /// <summary>
    /// The market power price of one region for one time span.
    /// </summary>
    public class PowerMarketPricesModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("powerRegion")]
        public string PowerRegion { get; set; }

        [JsonProperty("priceNOK")]
        public decimal PriceNOK { get; set; }

        [JsonProperty("fromTime")]
        public DateTime FromTime { get; set; }

        [JsonProperty("toTime")]
        public DateTime ToTime { get; set; }
    }
}
