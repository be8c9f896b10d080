/*
 * Copies an item's name, description and author onto a report, and its image only when asked to;
 * otherwise the image is set to null. The author is taken from the item's log entries.
 */
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiReportPropertiesHelper
    {
        #region SetMainProperties
        public static void SetMainProperties(StiReport report, StiItem item, bool allowReportImage = false)
        {
            report.ReportName = item.Name;
            report.ReportAlias = item.Name;
            report.ReportDescription = item.Description;
            report.ReportAuthor = GetReportAuthor(item.Key);
            report.ReportImage = allowReportImage ? StiItemImageHelper.GetImage(item.Key) : null;
        }
        #endregion

        public static string GetReportAuthor(string itemKey)
        {
            var logs = StiItemLogs.Table.FetchAll(itemKey);
            if (logs == null || logs.Count <= 0)
                return null;
            // The first entry with a non-blank user name wins, so the order FetchAll returns
            // decides the author; if there is none, the result is null.
            return logs.Where(l => !string.IsNullOrWhiteSpace(l.UserName)).Select(l => l.UserName).FirstOrDefault();
        }
    }
}
