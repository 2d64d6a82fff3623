using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Names a company agreement, or one vehicle mapping on it, with the priority to set.
    /// </summary>
    public class AgreementRequest
    {
        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }

        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("agreementMappingId")]
        public int AgreementMappingId { get; set; }

        [JsonProperty("priority")]
        public int Priority { get; set; }
    }
}
