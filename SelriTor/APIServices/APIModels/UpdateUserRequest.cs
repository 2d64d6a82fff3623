/*
 * User-account payloads: identity pairs, role entries, acceptance of terms, and a profile update
 * request and response. UserDashboardApiRequest, made of a login user role id and a login user id,
 * is the identity that other requests embed, either directly or under the key "userRequest".
 * UserAndRoleId has the same two keys but is a separate type, used by TermsConditionRequest.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Has the same keys as UserDashboardApiRequest, so both serialize to identical JSON, but the
    /// two types are not interchangeable in C#.
    /// </summary>
    public class UserAndRoleId
    {
        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }
        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }
    }

    public class UserRoles
    {
        [JsonProperty("roleId")]
        public string RoleId { get; set; }
        [JsonProperty("roleName")]
        public string RoleName { get; set; }
    }

    public class TermsConditionRequest
    {
        [JsonProperty("termsAndConditions")]
        public bool TermsAndConditions { get; set; }
        [JsonProperty("privacyStatement")]
        public bool PrivacyStatement { get; set; }
        [JsonProperty("allowMyPersonalInformation")]
        public bool AllowMyPersonalInformation { get; set; }
        /// <summary>
        /// The property is named RoleId but maps to "userAndRoleId" and holds both ids, not a
        /// single role id.
        /// </summary>
        [JsonProperty("userAndRoleId")]
        public UserAndRoleId RoleId { get; set; }
    }

    /// <summary>
    /// The request and response share the profile fields and a success/message pair. Password is a
    /// string here.
    /// </summary>
    public class UpdateUserRequest
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        /// <summary>
        /// There is no JsonProperty attribute, so the key is the property name
        /// "userDashboardApiRequest", the same key BookingReserveRequest sets explicitly.
        /// </summary>
        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }

    public class UpdateUserResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft.Json accepts any JSON value here without converting it to
        /// a string.
        /// </summary>
        [JsonProperty("password")]
        public object Password { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }

    /// <summary>
    /// Both ids are strings, while ChargingSessionModel.UserRoleId is a Guid?.
    /// </summary>
    public class UserDashboardApiRequest
    {
        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }
        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }
    }
    /// <summary>
    /// Wraps the identity under "userRequest" together with a device token and an id.
    /// </summary>
    public class UserDashboardDeviceApiRequest
    {
        [JsonProperty("userRequest")]
        public UserDashboardApiRequest UserRequest { get; set; }
        [JsonProperty("deviceToken")]
        public string DeviceToken { get; set; }
        [JsonProperty("id")]
        public int Id { get; set; }
    }
    /// <summary>
    /// Shared request shape: the identity under "userRequest" plus id, cardId, isZone, count and
    /// isAutomaticPayment. Keys the sender leaves out deserialize as 0 or false.
    /// </summary>
    public class UserDashboardGeneralApiRequest
    {
        [JsonProperty("userRequest")]
        public UserDashboardApiRequest UserRequest { get; set; }
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("cardId")]
        public int CardId { get; set; }
        [JsonProperty("isZone")]
        public bool IsZone { get; set; }
        [JsonProperty("count")]
        public int Count { get; set; }
        [JsonProperty("isAutomaticPayment")]
        public bool IsAutomaticPayment { get; set; }
    }
}
