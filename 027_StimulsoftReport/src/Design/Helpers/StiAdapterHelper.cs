/*
 * For each database in a report's dictionary that is a PriviVel, builds its data connector and
 * acts only when that connector reports it is not available. With a signed-in account, the adapter
 * is downloaded through the account's NuGet downloader if any family connector lists NuGet
 * packages. Without an account, a not-found-package dialog is shown instead. The blocking and
 * async entry points share this logic, and both reach DownloadAdapterAsync, which wraps the
 * download in a progress indicator keyed by a fresh GUID.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Dictionary;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Design.Helpers
{
    public static class StiAdapterHelper
    {
        /// <summary>
        /// Blocking variant of CheckDownloadAdapterAsync: each download is waited on synchronously,
        /// so the calling thread is held until that download completes.
        /// </summary>
        public static void CheckDownloadAdapter(StiReport report, StiDesignerControl designerControl)
        {
            // ToList iterates a copy, so the loop does not enumerate the live Databases collection
            // while downloads run.
            foreach (var database in report.Dictionary.Databases.ToList())
            {
                if (database is PriviVel priviVel)
                {
                    var connector = GetConnector(priviVel);

                    var familyConnectors = connector?.GetFamilyConnectors();
                    // Databases that GetConnector does not map give a null connector and stop
                    // here, as do connectors without a family list.
                    if (connector != null && familyConnectors != null)
                    {
                        if (!connector.IsAvailable)
                        {
                            if (StiAccountSettings.CurrentAccount != null)
                            {
                                // Passes when at least one family connector has a non-null
                                // NuGetPackages value; an empty collection still counts.
                                var isValidNuGetPackageProvider = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                                if (isValidNuGetPackageProvider)
                                {
                                    // GetAwaiter().GetResult() blocks and rethrows the original
                                    // exception rather than wrapping it in an AggregateException.
                                    DownloadAdapterAsync(designerControl, connector).GetAwaiter().GetResult();
                                }
                            }
                            else
                            {
                                // Shows only the connector's own first package, or null when it
                                // lists none; the family connectors are not consulted on this
                                // path.
                                var notFoundPackageProvider = new Dictionary.StiNotFoundPackageProvider();
                                notFoundPackageProvider.Show(connector.NuGetPackages?.FirstOrDefault());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Databases are handled one after another, because each download is awaited before the
        /// next database is examined.
        /// </summary>
        public static async Task CheckDownloadAdapterAsync(StiReport report, StiDesignerControl designerControl)
        {
            foreach (var database in report.Dictionary.Databases.ToList())
            {
                if (database is PriviVel priviVel)
                {
                    var connector = GetConnector(priviVel);

                    var familyConnectors = connector?.GetFamilyConnectors();
                    if (connector != null && familyConnectors != null)
                    {
                        if (!connector.IsAvailable)
                        {
                            if (StiAccountSettings.CurrentAccount != null)
                            {
                                var isValidNuGetPackageProvider = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                                if (isValidNuGetPackageProvider)
                                {
                                    await DownloadAdapterAsync(designerControl, connector);
                                }
                            }
                            else
                            {
                                var notFoundPackageProvider = new Dictionary.StiNotFoundPackageProvider();
                                notFoundPackageProvider.Show(connector.NuGetPackages?.FirstOrDefault());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only SQL, Google Sheets and NoSQL databases get a connector; any other PriviVel yields
        /// null, which callers treat as nothing to do.
        /// </summary>
        private static StiDataConnector GetConnector(PriviVel database)
        {
            if (database is StiSqlDatabase sqlDatabase)
            {
                return sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);
            }

            if (database is Report.Dictionary.Databases.Google.StiGoogleSheetsDatabase googleSheetsDatabase)
            {
                return googleSheetsDatabase.CreateConnector();
            }

            if (database is StiNoSqlDatabase noSqlDatabase)
            {
                return noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);
            }

            return null;
        }

        private static async Task DownloadAdapterAsync(StiDesignerControl designer, StiDataConnector connector)
        {
            // The same GUID goes to both ShowProgress and HideProgress, so the indicator that is
            // hidden is the one shown here.
            string processGuid = StiGuidUtils.NewGuid();

            try
            {
                Panels.StiDictionaryPanelHelper.ShowProgress(designer, Loc.Get("NuGet", "DownloadDataAdapter"), true, processGuid);

                // CurrentAccount is read without a null check; both callers reach this only after
                // confirming an account is signed in.
                IStiNuGetDownloader nugetDownloader = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
                // The designer's window handle is passed to the downloader together with the
                // connector.
                await nugetDownloader.RunDownloaderAsync(connector, designer.Handle);
            }
            finally
            {
                // In finally, so the progress indicator is removed even when the download throws.
                Panels.StiDictionaryPanelHelper.HideProgress(designer, processGuid);
            }
        }
    }
}
