/*
 * Body of a pay request, serialized with camelCase keys fixed by JsonProperty: the parking IDs and
 * card to use, a capture flag, four category flags and an optional reserve price.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class NetsPayRequest
    {
        /// <summary>
        /// A list, so one request can cover several parkings; left null it serializes as a JSON
        /// null.
        /// </summary>
        [JsonProperty("parkingIDs")]
        public List<int> ParkingIDs { get; set; }

        [JsonProperty("cardID")]
        public int CardID { get; set; }

        [JsonProperty("waitCapture")]
        public bool WaitCapture { get; set; }

        [JsonProperty("isBooking")]
        public bool IsBooking { get; set; }

        [JsonProperty("isParking")]
        public bool IsParking { get; set; }

        [JsonProperty("isCharging")]
        public bool IsCharging { get; set; }

        [JsonProperty("isProduct")]
        public bool IsProduct { get; set; }

        /// <summary>
        /// Nullable decimal, so leaving it unset sends null instead of 0.
        /// </summary>
        [JsonProperty("reservePrice")]
        public decimal? ReservePrice { get; set; }
    }
}
