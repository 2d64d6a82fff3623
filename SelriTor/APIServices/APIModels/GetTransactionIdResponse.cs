/*
 * Reply of the two transaction id calls. An error status makes the service return null instead of
 * this object.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class GetTransactionIdResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
    }
}
