using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// One saved payment card; Usercard is the masked number.
    /// </summary>
    public class GetUserCardResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("usercard")]
        public string Usercard { get; set; }

        [JsonProperty("paymentMethod")]
        public string PaymentMethod { get; set; }

        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }
    }
}
