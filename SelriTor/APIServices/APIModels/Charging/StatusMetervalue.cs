/*
 * One meter reading in a charging status: energy charged in kWh, charge power in kW and a
 * timestamp, keyed by id.
 */
using Newtonsoft.Json;
using System;

namespace SelriTor.APIServices.APIModels.Charging
{
    public class StatusMetervalue
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("chargedkWh")]
        public decimal ChargedkWh { get; set; }

        [JsonProperty("chargekW")]
        public decimal ChargekW { get; set; }

        [JsonProperty("timeStamp")]
        public DateTime TimeStamp { get; set; }
    }
}
