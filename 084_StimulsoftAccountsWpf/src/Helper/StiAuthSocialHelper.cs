/*
 * Makes random URL-safe strings from cryptographic random bytes and holds OAuth settings for
 * GitHub, Google and Google Drive: a client ID, an authorization endpoint and a redirect URL.
 * RandomDataBase64url fills a buffer from the random generator and passes it to
 * Base64urlencodeNoPadding, which rewrites standard Base64 into the URL-safe alphabet.
 */
namespace Stimulsoft.Accounts.Wpf.Helper
{
    public static class StiAuthSocialHelper
    {
        internal static string RandomDataBase64url(uint length)
        {
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                // length counts bytes, not output characters.
                var randomBytes = new byte[length];
                rng.GetBytes(randomBytes);
                return Base64urlencodeNoPadding(randomBytes);
            }
        }

        /// <summary>
        /// Maps '+' to '-' and '/' to '_' and drops the '=' padding, so the text can go into a URL
        /// unescaped; for example, 32 bytes give 44 Base64 characters ending in one '=', which
        /// leaves 43.
        /// </summary>
        private static string Base64urlencodeNoPadding(byte[] buffer)
        {
            string base64 = System.Convert.ToBase64String(buffer);
            base64 = base64.Replace("+", "-");
            base64 = base64.Replace("/", "_");
            base64 = base64.Replace("=", "");

            return base64;
        }

        public static class GitHub
        {
            internal const string ClientID = "YOUR_GITHUB_CLIENT_ID";
            internal const string AuthorizationEndpoint = "https://github.com/login/oauth/authorize";
            internal const string RedirectUrl = "http://localhost:1234/";
        }

        public static class Google
        {
            internal const string ClientID = "YOUR_GOOGLE_CLIENT_ID";
            internal const string AuthorizationEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
            internal const string RedirectUrl = "http://localhost";
        }

        public static class GoogleDrive
        {
            internal const string ClientID = "YOUR_GOOGLE_DRIVE_CLIENT_ID";
            internal const string AuthorizationEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
            internal const string RedirectUrl = "http://localhost";
        }
    }
}
