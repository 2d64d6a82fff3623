using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// VippsURL is opened to pay; OrderId is kept to confirm the payment on return.
    /// </summary>
    public class GetVippsTransactionResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("vippsURL")]
        public string VippsURL { get; set; }
    }
}
