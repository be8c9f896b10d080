using System;
using System.IO;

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
