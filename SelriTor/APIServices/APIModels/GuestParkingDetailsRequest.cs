/*
 * Sends two string ids under the keys loginUserRoleId and loginUserId for a guest parking details
 * request.
 */
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class GuestParkingDetailsRequest
    {
        [JsonProperty("loginUserRoleId")]
        public string LoginUserRoleId { get; set; }

        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }
    }
}
