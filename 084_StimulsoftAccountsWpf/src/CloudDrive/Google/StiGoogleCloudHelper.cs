using System;
using System.IO;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    /// <summary>
    /// The file that keeps the Google Drive tokens of the signed-in user; sign-out deletes it.
    /// </summary>
    internal static class StiGoogleCloudHelper
    {
        private static string GetTokensPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "GoogleDrive.dat");
        }

        /// <summary>
        /// Returns the saved tokens; null without a file or with one that cannot be read.
        /// </summary>
        internal static StiGoogleToken LoadTokensFromFile()
        {
            try
            {
                var path = GetTokensPath();
                if (!File.Exists(path)) return null;

                return JsonConvert.DeserializeObject<StiGoogleToken>(StiEncryption.Decrypt(File.ReadAllText(path), ""));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the tokens for the next sign-in, as the account keeps its user.
        /// </summary>
        internal static void SaveTokensToFile(StiGoogleToken token)
        {
            var path = GetTokensPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, StiEncryption.Encrypt(JsonConvert.SerializeObject(token), ""));
        }

        internal static void DeleteTokensFile()
        {
            try
            {
                var path = GetTokensPath();
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch
            {
            }
        }
    }
}
