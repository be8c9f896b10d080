using System;
using System.IO;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// Where the licence key of the signed-in account is kept on this machine.
    /// </summary>
    public static class StiLicensePath
    {
        public static string GetStimulsoftLicenseKeyPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Stimulsoft.key");
        }

        /// <summary>
        /// The key file beside the program.
        /// </summary>
        public static string GetStimulsoftLicenseKeyAppPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stimulsoft.key");
        }

        /// <summary>
        /// The file of the signed-in account's licence key information (a header, then the key).
        /// </summary>
        public static string GetStimulsoftLicenseKeyInfoDatPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "LicenseKeyInfo.dat");
        }
    }
}
