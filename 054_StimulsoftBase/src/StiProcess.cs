using System.Diagnostics;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Opens files and web addresses with the program the system associates with them.
    /// </summary>
    public static class StiProcess
    {
        #region Methods
        /// <summary>
        /// Starts the process that opens the file, web address or program, through the shell, as
        /// Process.Start(string) does on .NET Framework.
        /// </summary>
        public static Process Start(string fileName)
        {
            return Process.Start(new ProcessStartInfo(fileName)
            {
                UseShellExecute = true
            });
        }
        #endregion
    }
}
