/*
 * Request body for the service's EditVehicleAgreementDetailByAgreement call, which answers with a
 * bool. Every property is written under the camelCase JSON name in its attribute.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Edits a vehicle's place on a company agreement. FromDate and ToDate are text in the form
    /// "dd/MM/yyyy HH:mm".
    /// </summary>
    public class CompanyVehicleAgreementEditRequest
    {
        [JsonProperty("agreementDetailMappingId")]
        public int AgreementDetailMappingId { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        /// <summary>
        /// The login ids are plain strings that the caller must fill. Nothing in this type reads
        /// them from the current session.
        /// </summary>
        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }

        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// A plain int, so an unset priority is sent as 0 rather than left out.
        /// </summary>
        [JsonProperty("priority")]
        public int Priority { get; set; }

        [JsonProperty("fromDate")]
        public string FromDate { get; set; }

        [JsonProperty("toDate")]
        public string ToDate { get; set; }
    }
}
