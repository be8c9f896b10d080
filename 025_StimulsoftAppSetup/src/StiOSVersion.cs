/*
 * Detects Windows 11 once, in the static constructor, by reading the CurrentBuild value from the
 * registry; build 22000 or higher counts as Windows 11.
 */
namespace Stimulsoft.App.Setup
{
    public static class StiOSVersion
    {
        #region Methods
        private static bool isWindows11 = false;
        static StiOSVersion()
        {
            try
            {
                // A missing key or value throws here, and the empty catch leaves isWindows11
                // false. A build text that does not parse also leaves it false.
                var currentBuild = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion").GetValue("CurrentBuild").ToString();
                if (int.TryParse(currentBuild, out int build) && build >= 22000)
                    isWindows11 = true;
            }
            catch { }
        }

        public static bool IsWindows11()
        {
            return isWindows11;
        }
        #endregion
    }
}
