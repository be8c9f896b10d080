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
    }
}
