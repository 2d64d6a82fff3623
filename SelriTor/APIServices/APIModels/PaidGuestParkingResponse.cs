/*
 * Holds two results of paid guest parking calls: one returns a list of parking IDs and the other a
 * list of receipt file URLs, each with a success flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class PaidGuestParkingResponse
    {
        /// <summary>
        /// Stays null if the key is absent, so check it before reading.
        /// </summary>
        [JsonProperty("parkingIds")]
        public List<int> ParkingIds { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    public class PaidGuestParkingReceiptResponse
    {
        [JsonProperty("fileURLs")]
        public List<string> FileURLs { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
