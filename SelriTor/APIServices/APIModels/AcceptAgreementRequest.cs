/*
 * Request body that Json.NET serializes to accept or reject one company agreement detail for a
 * user.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// AgreementStatusId 2 accepts the agreement and 3 rejects it.
    /// </summary>
    public class AcceptAgreementRequest
    {
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("agreementStatusId")]
        public int AgreementStatusId { get; set; }

        /// <summary>
        /// Sent as a nested object, unlike the string userRoleId in the company user delete and
        /// edit requests.
        /// </summary>
        [JsonProperty("userRoleId")]
        public UserAndRoleId UserRoleId { get; set; }
    }
}
