using System.IO;
using System.Text.RegularExpressions;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Tells from a saved report file what pages it holds, so the recent lists show a file with the icon of its
    /// content. A plain XML or JSON report names the class of each page: "...StiDashboard" for a dashboard,
    /// "...StiForm" for a form. A packed or encrypted file, or one that can't be read, counts as a plain report.
    /// </summary>
    public static class StiReportContentHelper
    {
        #region Methods
        public static bool ContainsDbs(string path)
        {
            return Contains(path, "StiDashboard");
        }

        public static bool ContainsForms(string path)
        {
            return Contains(path, "StiForm");
        }

        private static bool Contains(string path, string pageClass)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    return false;

                // XML: type="Stimulsoft.Dashboard.Components.StiDashboard"; JSON: "Ident": "StiDashboard".
                return Regex.IsMatch(File.ReadAllText(path), $"[\".]{pageClass}\"");
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
