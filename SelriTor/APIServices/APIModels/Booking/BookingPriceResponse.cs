using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels.Booking
{
    /// <summary>
    /// The price of a booking period; the total is Amount plus TransactionFee.
    /// </summary>
    public class BookingPriceResponse
    {
        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        [JsonProperty("transactionFee")]
        public decimal TransactionFee { get; set; }
    }
}
