using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Removes a user from a company agreement.
    /// </summary>
    public class CompanyUserAgreementDeleteRequest
    {
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }
    }
}
