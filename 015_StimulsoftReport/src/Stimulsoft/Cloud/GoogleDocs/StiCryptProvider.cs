using System;
using System.Security.Cryptography;
using System.Text;

namespace Stimulsoft.Cloud.GoogleDocs
{
    /// <summary>
    /// Keeps the cloud account's user name and password in the settings file protected for the current user
    /// (the system's data protection); an empty or unreadable value gives an empty string.
    /// </summary>
    internal static class StiCryptProvider
    {
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            try
            {
                var data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
