/*
 * Makes sure the data adapters needed by a report's databases are present, downloading missing
 * ones through the signed-in account's NuGet downloader. Both public methods run the same loop:
 * build a connector for each SQL, Google Sheets or NoSQL database and skip any whose adapter is
 * already available. They then download it when an account is present and some connector in its
 * family lists packages, or show a not-found notice when there is no account. The synchronous
 * variant blocks on the download; the async one awaits it.
 */
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Helpers
{
    public static class StiAdapterHelper
    {
        public static void CheckDownloadAdapter(StiReport report, StiDesignerControl designerControl)
        {
            // ToList makes the loop walk a separate copy of the database collection rather than
            // the live collection.
            foreach (PriviVel database in report.Dictionary.Databases.ToList())
            {
                if (database == null) continue;

                var connector = GetConnector(database);
                var familyConnectors = connector?.GetFamilyConnectors();
                // Databases of other types give a null connector and are skipped here.
                if (connector == null || familyConnectors == null || connector.IsAvailable) continue;

                if (StiAccountSettings.CurrentAccount != null)
                {
                    var hasPackages = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                    // This blocks the calling thread until the download finishes, so databases are
                    // handled one at a time.
                    if (hasPackages)
                        DownloadAdapterAsync(designerControl, connector).GetAwaiter().GetResult();
                }
                else
                {
                    // Without an account nothing is downloaded; the notice receives null when the
                    // connector lists no packages.
                    var provider = new StiNotFoundPackageProvider();
                    provider.Show(connector.NuGetPackages?.FirstOrDefault());
                }
            }
        }

        public static async Task CheckDownloadAdapterAsync(StiReport report, StiDesignerControl designerControl)
        {
            foreach (PriviVel database in report.Dictionary.Databases.ToList())
            {
                if (database == null) continue;

                var connector = GetConnector(database);
                var familyConnectors = connector?.GetFamilyConnectors();
                if (connector == null || familyConnectors == null || connector.IsAvailable) continue;

                if (StiAccountSettings.CurrentAccount != null)
                {
                    var hasPackages = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                    if (hasPackages)
                        await DownloadAdapterAsync(designerControl, connector);
                }
                else
                {
                    var provider = new StiNotFoundPackageProvider();
                    provider.Show(connector.NuGetPackages?.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Returns null for any database that is not one of the three handled types.
        /// </summary>
        private static StiDataConnector GetConnector(PriviVel database)
        {
            StiDataConnector connector = null;

            if (database is StiSqlDatabase sqlDatabase)
                connector = sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);

            else if (database is StiGoogleSheetsDatabase googleSheetsDatabase)
                connector = googleSheetsDatabase.CreateConnector((string)null);

            else if (database is StiNoSqlDatabase noSqlDatabase)
                connector = noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);

            return connector;
        }

        private static async Task DownloadAdapterAsync(StiDesignerControl designer, StiDataConnector connector)
        {
            var processGuid = StiGuidUtils.NewGuid();
            try
            {
                StiDictionaryPanelHelper.ShowProgress(designer, Loc.Get("NuGet", "DownloadDataAdapter"), true, processGuid);

                var downloader = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
                await downloader.RunDownloaderAsync(connector, designer.Handle);
            }
            finally
            {
                // The same guid that opened the progress is used to hide it, and the finally block
                // hides it even when the download throws.
                StiDictionaryPanelHelper.HideProgress(designer, processGuid);
            }
        }
    }
}
