/*
 * Holds what a login call returns: an outcome flag, message and error status, the access and
 * refresh tokens with their expiry, flags such as guest-parking availability and whether to show
 * instructions, and the user's profile in UserData.
 */
using System;

namespace SelriTor.APIServices.APIModels
{
	public class LoginResponse
    {
        public bool success { get; set; }

        public string message { get; set; }

        public string accessToken { get; set; }

        public int errorStatus { get; set; }

        public bool activateAccount { get; set; }

        /// <summary>
        /// Nullable, so a response without an expiry leaves this null rather than a default date.
        /// </summary>
        public System.DateTime? expirationTime { get; set; }

        public string refreshToken { get; set; }

        public bool isGuestParkingAvailble { get; set; }

        public bool showInstructions { get; set; }

        public string loginUserRoleId { get; set; }

        public int accessTokenExpirationTime { get; set; }

        /// <summary>
        /// Stays null when the response carries no data key, so check it before reading profile
        /// fields.
        /// </summary>
        public UserData data { get; set; }
    }
}
