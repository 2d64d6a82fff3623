using Newtonsoft.Json;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Adds a user, by e-mail, to a company agreement.
    /// </summary>
    public class CompanyUserAgreementAddUserRequest
    {
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }

        [JsonProperty("userEditModel")]
        public UserViewModelEdit UserEditModel { get; set; }
    }
}
