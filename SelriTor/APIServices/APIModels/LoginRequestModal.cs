/*
 * LoginRequest has no JsonProperty attributes and serializes under its PascalCase names, while
 * LoginRequestModal maps role id, user id and role name to camel-case keys.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
   public class LoginRequest
    {
        public string UserEmail { get; set; }
        public string UserPassword { get; set; }
        public string UserPasswordHash { get; set; }
        public string UserRoleId { get; set; }
    }

    public class LoginRequestModal
    {
        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }

        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }

        [JsonProperty("roleName")]
        public string RoleName { get; set; }

    }
}
