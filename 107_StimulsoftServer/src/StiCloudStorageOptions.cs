/*
 * Groups sign-in settings for Facebook, Google, OneDrive and Dropbox as string constants, with one
 * nested static class per service.
 */
namespace Stimulsoft.Server
{
    public static class StiCloudStorageOptions
    {
        #region Facebook
        public static class Facebook
        {
            /// <summary>
            /// These are const, so their values are copied into calling code when it is compiled,
            /// and changing one means rebuilding every caller.
            /// </summary>
            public const string AppId = "YOUR_FACEBOOK_APP_ID";
            public const string AppSecret = "YOUR_FACEBOOK_APP_SECRET";
        }
        #endregion

        #region Google
        public static class Google
        {
            public const string ClientId = "YOUR_GOOGLE_CLIENT_ID";
            public const string ClientSecret = "YOUR_GOOGLE_CLIENT_SECRET";
        }
        #endregion

        #region OneDrive
        public static class OneDrive
        {
            public const string ClientId = "YOUR_ONEDRIVE_CLIENT_ID";
            public const string ClientSecret = "YOUR_ONEDRIVE_CLIENT_SECRET";
            /// <summary>
            /// This scope list is percent-encoded: its two scopes are joined by an encoded comma
            /// and space, so it can go straight into a URL.
            /// </summary>
            public const string ScopeAccess = "wl.skydrive_update%2C%20wl.offline_access";
        }
        #endregion

        #region Dropbox
        public static class Dropbox
        {
            public const string ApiKey = "YOUR_DROPBOX_API_KEY";
            public const string AppSecret = "YOUR_DROPBOX_APP_SECRET";
        }
        #endregion
    }
}
