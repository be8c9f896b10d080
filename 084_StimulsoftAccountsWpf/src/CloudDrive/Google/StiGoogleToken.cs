/*
 * Immutable holder for a Google account's email, access token and refresh token, as returned by
 * StiGoogleCloudHelper.LoadTokensFromFile.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    internal class StiGoogleToken
    {
        public string Email { get; }

        public string AccessToken { get; }

        public string RefreshToken { get; }

        public StiGoogleToken(string email, string accessToken, string refreshToken)
        {
            this.Email = email;
            this.AccessToken = accessToken;
            this.RefreshToken = refreshToken;
        }
    }
}
