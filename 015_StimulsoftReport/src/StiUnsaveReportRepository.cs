using System;
using System.IO;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The reports that the designer saves when the program fails (its unhandled-exception handler),
    /// so that the next session can offer to restore them. They are kept as templates in one folder
    /// of the user's local application data.
    /// </summary>
    public static class StiUnsaveReportRepository
    {
        #region Properties
        /// <summary>
        /// Gets the folder of the saved reports.
        /// </summary>
        public static string FolderPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "UnsavedReports");
        #endregion

        #region Methods
        /// <summary>
        /// Returns the path under which the report of the given name is saved; the folder is made
        /// when missing. A report without a name is saved as "Report".
        /// </summary>
        public static string GetReportPath(string reportName)
        {
            Directory.CreateDirectory(FolderPath);

            var name = string.IsNullOrWhiteSpace(reportName) ? "Report" : reportName;
            name = Path.GetInvalidFileNameChars().Aggregate(name, (current, ch) => current.Replace(ch, '_'));

            return Path.Combine(FolderPath, name + ".mrt");
        }

        /// <summary>
        /// Returns the paths of the saved reports, the last written first; empty when there are none.
        /// </summary>
        public static string[] GetReportPaths()
        {
            if (!Directory.Exists(FolderPath))
                return new string[0];

            return Directory.GetFiles(FolderPath, "*.mrt")
                .OrderByDescending(File.GetLastWriteTime)
                .ToArray();
        }
        #endregion
    }
}
