/*
 * Status snapshot of a charging session, mapped from camelCase JSON. It holds readings and an
 * estimated price, a list of StatusMetervalue readings, power market prices and a UseMarketPrice
 * flag.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels.Charging
{
    public class ChargingStatusModel
    {
        [JsonProperty("sessionId")]
        public int SessionId { get; set; }

        [JsonProperty("chargerId")]
        public int ChargerId { get; set; }

        /// <summary>
        /// The price, energy, power and battery figures are nullable decimals, so null stays
        /// distinct from a reading of 0.
        /// </summary>
        [JsonProperty("currentEstimatedPrice")]
        public decimal? CurrentEstimatedPrice { get; set; }

        [JsonProperty("chargedEnergyKwh")]
        public decimal? ChargedEnergyKwh { get; set; }

        [JsonProperty("currentChargingKw")]
        public decimal? CurrentChargingKw { get; set; }

        [JsonProperty("carBatteryPercentage")]
        public decimal? CarBatteryPercentage { get; set; }

        [JsonProperty("currentlyCharging")]
        public bool CurrentlyCharging { get; set; }

        /// <summary>
        /// Both are nullable, so a JSON null or a missing key yields null rather than
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("sessionStart")]
        public DateTime? SessionStart { get; set; }

        [JsonProperty("sessionEnd")]
        public DateTime? SessionEnd { get; set; }

        [JsonProperty("chargerCode")]
        public string ChargerCode { get; set; }

        [JsonProperty("plugTypeIcon")]
        public string PlugTypeIcon { get; set; }

        [JsonProperty("plugTypeName")]
        public string PlugTypeName { get; set; }

        /// <summary>
        /// The key is "kWCapacity" and the value is a string, unlike the decimal readings above.
        /// </summary>
        [JsonProperty("kWCapacity")]
        public string KWCapacity { get; set; }

        [JsonProperty("hash")]
        public string Hash { get; set; }

        [JsonProperty("completedCharging")]
        public bool CompletedCharging { get; set; }

        [JsonProperty("useMarketPrice")]
        public bool UseMarketPrice { get; set; }

        /// <summary>
        /// Each entry is one StatusMetervalue reading.
        /// </summary>
        [JsonProperty("meterValues")]
        public List<StatusMetervalue> MeterValues { get; set; }

        [JsonProperty("powerMarketPrices")]
        public List<PowerMarketPricesModel> PowerMarketPrices { get; set; }
    }
}
