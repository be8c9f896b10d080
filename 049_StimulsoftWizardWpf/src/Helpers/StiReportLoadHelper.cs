/*
 * Loads a report by key from either an online or an offline report store and returns null when
 * nothing is found. The online path goes through the current account's report commands service and
 * swallows every failure. The offline path takes the first match from the offline store search.
 */
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.ReportStore;
using System.Linq;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    public static class StiReportLoadHelper
    {
        public static StiReport GetFromOnlineStore(string key)
        {
            try
            {
                var reportCommandsService = StiAccountSettings.CurrentAccount?.AccountCreater?.GetReportCommandsService();
                if (reportCommandsService != null)
                {
                    // The download is awaited synchronously through Result, and the returned data
                    // is loaded into a new report; any exception here or in Load ends in null.
                    var data = reportCommandsService.DownloadAsync(key).Result;
                    var report = new StiReport();
                    report.Load(data);

                    return report;
                }
            }
            catch
            {
            }

            return null;
        }

        public static StiReport GetFromOfflineStore(string key)
        {
            // Only the first search result is used, and the as cast turns a missing or differently
            // typed result into null; exceptions from the search are not caught here.
            var item = StiStoreReportFinder.FindOfflineAsync(key, null).Result.FirstOrDefault() as StiOfflineStoreReportMetadata;
            if (item != null)
            {
                return item.Report;
            }

            return null;
        }
    }
}
