using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Edits a user's place on a company agreement. FromDate and ToDate are text in the form
    /// "dd/MM/yyyy HH:mm".
    /// </summary>
    public class CompanyUserAgreementEditRequest
    {
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("carLimit")]
        public int CarLimit { get; set; }

        [JsonProperty("priority")]
        public int Priority { get; set; }

        [JsonProperty("fromDate")]
        public string FromDate { get; set; }

        [JsonProperty("toDate")]
        public string ToDate { get; set; }
    }
}
