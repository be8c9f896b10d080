/*
 * Builds public share links, and encrypts or decrypts guest keys with a fixed key stored in the
 * class.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server
{
    #region StiServerUrl

    public static class StiServerUrl
    {
        #region Share

        /// <summary>
        /// A blank or whitespace-only ShareUrl falls back to CoreUrl, and the item key is placed
        /// under an "s" path segment.
        /// </summary>
        public static string Share(string itemKey)
        {
            var serverUrl = string.IsNullOrWhiteSpace(StiServerConfig.Web.ShareUrl) 
                ? StiServerConfig.Web.CoreUrl 
                : StiServerConfig.Web.ShareUrl;

            return StiUrl.Combine(serverUrl, "s", itemKey);
        }

        #endregion
    }

    #endregion

    #region StiGuestKeyHelper

    public static class StiGuestKeyHelper
    {
        #region Fields

        private const string EncryptedId = "ENCRYPTION_KEY_PLACEHOLDER";

        #endregion

        #region Methods

        public static string GenerateNewKey()
        {
            return StiKeyHelper.GenerateKey();
        }

        /// <summary>
        /// EncodeKey and DecodeKey use the same fixed key, so keys made by one are meant for the
        /// other.
        /// </summary>
        public static string EncodeKey(string key)
        {
            return StiEncryption.Encrypt(key, EncryptedId);
        }

        public static string DecodeKey(string key)
        {
            return StiEncryption.Decrypt(key, EncryptedId);
        }
        #endregion
    }
    #endregion
}
