/*
 * Sends the current token and the refresh token together as two strings.
 */
namespace SelriTor.APIServices.APIModels
{
    public class RefreshTokenRequest
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }
}
