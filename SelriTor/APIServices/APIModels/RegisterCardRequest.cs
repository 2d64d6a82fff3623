/*
 * Card registration payload carrying a transaction id and a response code, both as strings.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class RegisterCardRequest
    {
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
        [JsonProperty("responseCode")]
        public string ResponseCode { get; set; }
    }
}
