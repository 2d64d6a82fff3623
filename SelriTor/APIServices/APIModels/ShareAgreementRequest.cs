/*
 * Request to share an agreement with other users: a list of ShareAgreementModel entries for one
 * agreementDetailId, plus the caller's UserDashboardApiRequest.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class ShareAgreementRequest
    {
        [JsonProperty("addAgreements")]
        public List<ShareAgreementModel> addAgreements { get; set; }

        /// <summary>
        /// agreementDetailId appears both here and on each entry, and nothing in these classes
        /// checks that the two match.
        /// </summary>
        [JsonProperty("agreementDetailId")]
        public int agreementDetailId { get; set; }

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }

    public class ShareAgreementModel
    {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("agreementDetailId")]
        public int agreementDetailId { get; set; }

        /// <summary>
        /// userRoleId is a string, with email beside it. carsLimit and status are plain ints that
        /// default to 0 when missing.
        /// </summary>
        [JsonProperty("userRoleId")]
        public string userRoleId { get; set; }

        [JsonProperty("email")]
        public string email { get; set; }

        [JsonProperty("carsLimit")]
        public int carsLimit { get; set; }

        [JsonProperty("isActive")]
        public bool isActive { get; set; }

        [JsonProperty("status")]
        public int status { get; set; }

        [JsonProperty("createdDate")]
        public DateTime? createdDate { get; set; }

        [JsonProperty("modifiedDate")]
        public DateTime? modifiedDate { get; set; }
    }
}
