/*
 * Handles a paid guest parking price lookup: the request names an agreement or zone, a start and
 * end time, a vehicle count and a plate, and the response splits the parking fee from the
 * transaction fee.
 */
using Newtonsoft.Json;
using System;

namespace SelriTor.APIServices.APIModels
{
    public class PaidGuestParkingGetPrice
    {
        public int? AgreementDetailId { get; set; }
        public int? ZoneId { get; set; }
        /// <summary>
        /// StartTime and EndTime are non-nullable, so unset values are sent as DateTime.MinValue.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int VehicleCount { get; set; }
        public string LicensePlate { get; set; }
    }

    public class PaidGuestParkingGetPriceResponse
    {
        [JsonProperty("parkingFee")]
        public decimal ParkingFee { get; set; }

        [JsonProperty("transactionFee")]
        public decimal TransactionFee { get; set; }
    }
}
