namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Tells the version of Windows that the program runs on, for the controls that look different
    /// on Windows 11.
    /// </summary>
    public static class StiOSVersion
    {
        #region Fields
        private static readonly bool isWindows11;
        #endregion

        #region Methods
        /// <summary>
        /// Windows 11 reports build 22000 or higher in CurrentBuild; elsewhere (another system, no
        /// registry) the answer is false. Read once.
        /// </summary>
        public static bool IsWindows11()
        {
            return isWindows11;
        }
        #endregion

        static StiOSVersion()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    int build;
                    isWindows11 = int.TryParse(key?.GetValue("CurrentBuild")?.ToString(), out build) && build >= 22000;
                }
            }
            catch
            {
            }
        }
    }
}
