/*
 * Reply item describing one user on an agreement, filled by Newtonsoft.Json from the camelCase
 * names in the attributes. A property missing from the JSON keeps its default: null for the
 * nullable dates, limit and priority, false for IsActive and 0 for the int ids.
 */
using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// One user attached to a company agreement.
    /// </summary>
    public class UserAgreementResponse
    {
        [JsonProperty("userRoleId")]
        public string UserRoleId { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Dates are nullable, so an absent or null value stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("createdDate")]
        public DateTime? CreatedDate { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("agreementId")]
        public int AgreementId { get; set; }

        [JsonProperty("fromDate")]
        public DateTime? FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// Nullable, so an agreement with no cars limit in the reply reads as null rather than 0.
        /// </summary>
        [JsonProperty("carsLimit")]
        public int? CarsLimit { get; set; }

        [JsonProperty("priority")]
        public int? Priority { get; set; }
    }
}
