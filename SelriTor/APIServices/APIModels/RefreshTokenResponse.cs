/*
 * Holds the result of a token refresh: a success flag and message, new access and refresh tokens,
 * an integer expiration value and a nullable expiration date.
 */
using Newtonsoft.Json;
using System;

namespace SelriTor.APIServices.APIModels
{
    public class RefreshTokenResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }

        [JsonProperty("accessTokenExpirationTime")]
        public int AccessTokenExpirationTime { get; set; }

        /// <summary>
        /// Nullable, so it stays null when the server sends no expiry.
        /// </summary>
        [JsonProperty("expirationTime")]
        public DateTime? ExpirationTime { get; set; }
    }
}
