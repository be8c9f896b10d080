using System.IO;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The class defines helpful methods which allow working with scheduler reports.
    /// </summary>
    public static class StiSchedulerReportsHelper
    {
        #region Static methods
        /// <summary>
        /// Returns an object of the report with the structure which describes mailings reports.
        /// </summary>
        public static StiReport GetMailingsReport()
        {
            // The resource is looked up in the assembly that holds ResourceAccess, so Mailings.mrt
            // must stay embedded there under exactly this name.
            var assembly = typeof(ResourceAccess).Assembly;
            var resourceName = "Stimulsoft.Server.Schedulers.Objects.Resources.Mailings.mrt";
            // GetManifestResourceStream returns null when the name is not found, and the
            // StreamReader constructor then throws.
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream))
            {
                var mailings = reader.ReadToEnd();
                var report = new StiReport();
                // Each call builds a fresh report from the template, so callers may change the
                // result without affecting later calls.
                report.LoadFromString(mailings);
                return report;
            }
        }
        #endregion
    }
}
