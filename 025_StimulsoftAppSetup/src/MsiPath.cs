/*
 * Builds installer paths: a per-version folder under the user's temp directory, the MSI file and
 * its log inside that folder, and the designer executable under Program Files.
 */
using System.IO;
using System;

namespace Stimulsoft.App.Setup
{
    public static class MsiPath
    {
        public static string GetTempPath()
        {
            return Path.Combine(Path.Combine(Path.GetTempPath(), "Stimulsoft", "Install"), GetVersion());
        }

        public static string GetMsiFilePath()
        {
            var tempPath = GetTempPath();
            // The folder is created on any call where it is missing, so GetLogPath also guarantees
            // the folder exists.
            if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);
            return Path.Combine(tempPath, "Stimulsoft-App-" + GetVersion() + ".msi");
        }

        public static string GetLogPath()
        {
            return GetMsiFilePath() + ".log";
        }

        public static string GetVersion()
        {
            var version = StiVersion.Version;
            // Only one trailing ".0" is dropped. For example, "2025.2.3.0" becomes "2025.2.3", and
            // a version without that ending is returned unchanged.
            if (version.EndsWith(".0")) return version.Substring(0, version.Length - 2);
            return version;
        }

        public static string GetAppPath(string version)
        {
            var productPath = "Stimulsoft Designer " + version;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), productPath ?? "", "Designer.exe");
        }
    }
}
